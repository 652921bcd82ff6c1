// Stand-in for UnityEngine (Unity engine): Sprite.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public bool packed
        {
            // Always false; Unity reports atlas-packed sprites.
            get { return false; }
        }

        public static Sprite Create(Texture2D aTexture, Rect aRect, Vector2 aPivot)
        {
            return new Sprite { texture = aTexture, rect = aRect };
        }
    }
}

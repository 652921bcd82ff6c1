// Stand-in for UnityEngine (Unity engine): Sprite.
namespace UnityEngine
{
    public class Sprite : Object
    {
        [SerializeField] private Texture2D mTexture;
        [SerializeField] private Rect mRect;

        public Texture2D texture
        {
            get { return mTexture; }
        }

        public Rect rect
        {
            get { return mRect; }
        }

        public bool packed
        {
            get { return false; }
        }

        public static Sprite Create(Texture2D aTexture, Rect aRect, Vector2 aPivot)
        {
            Sprite sprite = new Sprite();
            sprite.mTexture = aTexture;
            sprite.mRect = aRect;
            return sprite;
        }
    }
}

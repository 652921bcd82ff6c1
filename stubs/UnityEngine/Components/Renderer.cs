// Stand-in for UnityEngine (Unity engine): Renderer, SpriteRenderer, Material.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField] private int mRenderQueue = 2000;

        public int renderQueue
        {
            get { return mRenderQueue; }
            set { mRenderQueue = value; }
        }
    }

    public class Renderer : Component
    {
        [NonSerialized] private Material mMaterial;

        public Material material
        {
            get
            {
                if (mMaterial == null)
                {
                    mMaterial = new Material();
                }
                return mMaterial;
            }
            set { mMaterial = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite mSprite;

        public Sprite sprite
        {
            get { return mSprite; }
            set { mSprite = value; }
        }
    }
}

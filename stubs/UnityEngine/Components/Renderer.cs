// Stand-in for UnityEngine (Unity engine): Renderer, MeshRenderer, SpriteRenderer, Material.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        [SerializeField] private int mRenderQueue = 2000;

        public Material(Material aSource)
        {
            if (aSource != null)
            {
                name = aSource.name;
                mRenderQueue = aSource.mRenderQueue;
            }
        }

        public int renderQueue
        {
            get { return mRenderQueue; }
            set { mRenderQueue = value; }
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private Material mSharedMaterial;
        [NonSerialized] private Material mMaterial;

        public Material sharedMaterial
        {
            get { return mMaterial ?? mSharedMaterial; }
            set { mSharedMaterial = value; mMaterial = null; }
        }

        public Material material
        {
            get
            {
                if (mMaterial == null)
                {
                    mMaterial = new Material(mSharedMaterial);
                }
                return mMaterial;
            }
            set { mMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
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

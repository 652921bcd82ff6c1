// Stand-in for UnityEngine (Unity engine): Renderer, SpriteRenderer, Material.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public int renderQueue { get; set; } = 2000;
    }

    public class Renderer : Component
    {
        [NonSerialized] private Material mMaterial;

        public Material material
        {
            // Blank new material, not a shared material's copy.
            get { return mMaterial ?? (mMaterial = new Material()); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }
}

// Stand-in for UnityEngine (Unity engine): ParticleSystem with its main and shape modules (no particles drawn).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>
        /// Holds only one constant color, whereas Unity's MinMaxGradient also carries a mode, a
        /// second color and gradients.
        /// </summary>
        public struct MinMaxGradient
        {
            public Color color;

            public static implicit operator MinMaxGradient(Color aColor)
            {
                return new MinMaxGradient { color = aColor };
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem mSystem;

            internal MainModule(ParticleSystem aSystem)
            {
                mSystem = aSystem;
            }

            public MinMaxGradient startColor
            {
                get { return mSystem.mStartColor; }
                set { mSystem.mStartColor = value; }
            }
        }

        public struct ShapeModule
        {
            private readonly ParticleSystem mSystem;

            internal ShapeModule(ParticleSystem aSystem)
            {
                mSystem = aSystem;
            }

            public Vector3 box
            {
                get { return mSystem.mShapeBox; }
                set { mSystem.mShapeBox = value; }
            }
        }

        [SerializeField] private MinMaxGradient mStartColor = Color.white;
        [SerializeField] private Vector3 mShapeBox = Vector3.one;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public ShapeModule shape
        {
            get { return new ShapeModule(this); }
        }
    }
}

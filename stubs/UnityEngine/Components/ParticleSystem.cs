// Stand-in for UnityEngine (Unity engine): ParticleSystem with its main and shape modules (no particles drawn).
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color aColor)
            {
                color = aColor;
            }

            public static implicit operator MinMaxGradient(Color aColor)
            {
                return new MinMaxGradient(aColor);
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

            public float duration
            {
                get { return mSystem.mDuration; }
                set { mSystem.mDuration = value; }
            }

            public bool loop
            {
                get { return mSystem.mLoop; }
                set { mSystem.mLoop = value; }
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

        [SerializeField] private MinMaxGradient mStartColor = new MinMaxGradient(Color.white);
        [SerializeField] private float mDuration = 5f;
        [SerializeField] private bool mLoop = true;
        [SerializeField] private Vector3 mShapeBox = Vector3.one;
        [NonSerialized] private bool mPlaying;
        [NonSerialized] private float mStartTime;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public ShapeModule shape
        {
            get { return new ShapeModule(this); }
        }

        public bool isPlaying
        {
            get { return mPlaying && (mLoop || Time.time - mStartTime < mDuration); }
        }

        public void Play()
        {
            mPlaying = true;
            mStartTime = Time.time;
        }

        public void Stop()
        {
            mPlaying = false;
        }

        public void Clear()
        {
        }
    }
}

// Stand-in for UnityEngine (Unity engine): AudioClip, AudioSource (silent; playing for the clip's length in real time).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        [SerializeField] private int mSamples;
        [SerializeField] private int mFrequency;

        public float length
        {
            get { return mFrequency > 0 ? (float)mSamples / mFrequency : 0f; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.mSamples = lengthSamples;
            clip.mFrequency = frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip mClip;
        [SerializeField] private bool mLoop;
        [NonSerialized] private bool mPlaying;
        [NonSerialized] private float mStartTime;

        public AudioClip clip
        {
            get { return mClip; }
            set { mClip = value; }
        }

        public bool loop
        {
            get { return mLoop; }
            set { mLoop = value; }
        }

        public bool isPlaying
        {
            get
            {
                if (mPlaying && (mClip == null || (!mLoop && Time.realtimeSinceStartup - mStartTime >= mClip.length)))
                {
                    mPlaying = false;
                }
                return mPlaying;
            }
        }

        public void Play()
        {
            mPlaying = mClip != null;
            mStartTime = Time.realtimeSinceStartup;
        }

        public void Stop()
        {
            mPlaying = false;
        }
    }
}

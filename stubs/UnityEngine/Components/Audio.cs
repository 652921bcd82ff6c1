// Stand-in for UnityEngine (Unity engine): AudioClip, AudioSource (silent; playing for the clip's length in real time).
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // Keeps only the name and the length; no sample data is stored, unlike Unity's Create.
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        [NonSerialized] private bool mPlaying;
        [NonSerialized] private float mStartTime;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }

        public bool isPlaying
        {
            get
            {
                if (mPlaying && (clip == null || (!loop && Time.realtimeSinceStartup - mStartTime >= clip.length)))
                {
                    mPlaying = false;
                }
                return mPlaying;
            }
        }

        public void Play()
        {
            mPlaying = clip != null;
            mStartTime = Time.realtimeSinceStartup;
        }

        public void Stop()
        {
            mPlaying = false;
        }
    }
}

// Stand-in for UnityEngine (Unity engine): AudioClip, AudioSource (silent; playing state kept in real time).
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
        [SerializeField] private float mVolume = 1f;
        [SerializeField] private bool mMute;
        [NonSerialized] private bool mPlaying;
        [NonSerialized] private float mStartTime;
        [NonSerialized] private float mPausedAt = -1f;
        [NonSerialized] private float mOneShotEnd;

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

        public float volume
        {
            get { return mVolume; }
            set { mVolume = Mathf.Clamp01(value); }
        }

        public bool mute
        {
            get { return mMute; }
            set { mMute = value; }
        }

        private static float Now
        {
            get { return Time.realtimeSinceStartup; }
        }

        // Seconds into the clip.
        public float time
        {
            get
            {
                if (mClip == null || !(mPlaying || mPausedAt >= 0f))
                {
                    return 0f;
                }
                float t = mPausedAt >= 0f ? mPausedAt : Now - mStartTime;
                return mLoop && mClip.length > 0f ? t % mClip.length : Mathf.Min(t, mClip.length);
            }
        }

        public bool isPlaying
        {
            get
            {
                if (Now < mOneShotEnd)
                {
                    return true;
                }
                if (!mPlaying || mPausedAt >= 0f)
                {
                    return false;
                }
                if (!mLoop && Now - mStartTime >= mClip.length)
                {
                    mPlaying = false;
                }
                return mPlaying;
            }
        }

        public void Play()
        {
            if (mClip == null)
            {
                return;
            }
            mPlaying = true;
            mPausedAt = -1f;
            mStartTime = Now;
        }

        public void Stop()
        {
            mPlaying = false;
            mPausedAt = -1f;
            mOneShotEnd = 0f;
        }

        public void Pause()
        {
            if (isPlaying && mPlaying)
            {
                mPausedAt = Now - mStartTime;
            }
        }

        public void UnPause()
        {
            if (mPausedAt >= 0f)
            {
                mStartTime = Now - mPausedAt;
                mPausedAt = -1f;
            }
        }

        public void PlayOneShot(AudioClip aClip)
        {
            if (aClip != null)
            {
                mOneShotEnd = Mathf.Max(mOneShotEnd, Now + aClip.length);
            }
        }
    }
}

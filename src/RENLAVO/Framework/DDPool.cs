/*
 * Two PlayerPrefs flags, one for all audio and one for music, each on when never set. There is
 * also a single music AudioSource on an object that survives scene loads and is created on first
 * use. PlayMusic turns the music flag on but starts sound only while the audio flag is on.
 * StopMusic turns the music flag off. Nothing here writes the audio flag.
 */
using UnityEngine;

namespace RENLAVO
{
    // 声音开关（总开关）、音乐开关（存档），以及唯一的背景音乐播放器
    public static class DDPool
    {
        const string AUDIO_ENABLED_KEY = "DDPool_AudioEnabled";
        const string MUSIC_ENABLED_KEY = "DDPool_MusicEnabled";

        private static AudioSource sMusicSource;

        private static AudioSource MusicSource
        {
            get
            {
                // Unity's null check is also true for a destroyed source, so a fresh object is
                // made if the old one was destroyed.
                if (sMusicSource == null)
                {
                    sMusicSource = DDDontDestroy.NewDontDestroyGO("DDPoolMusic").AddComponent<AudioSource>();
                }
                return sMusicSource;
            }
        }

        public static bool GetAudioEnabled()
        {
            return PlayerPrefs.GetInt(AUDIO_ENABLED_KEY, 1) != 0;
        }

        public static bool GetMusicEnabled()
        {
            return PlayerPrefs.GetInt(MUSIC_ENABLED_KEY, 1) != 0;
        }

        // 打开音乐开关并播放；aRestart 为 false 时同一首正在播放则继续
        public static void PlayMusic(string aResourcePath, bool aLoop, bool aRestart = false)
        {
            PlayerPrefs.SetInt(MUSIC_ENABLED_KEY, 1);
            AudioSource source = MusicSource;
            // A missing path or a non-audio asset gives a null clip here.
            AudioClip clip = DDResourcesDD.Load(aResourcePath) as AudioClip;
            source.loop = aLoop;
            // Loop is set before this check, so a repeat call can change looping on a track that
            // is already playing. Calling PlayMusic("bgm", true) twice keeps the first playback
            // going, while aRestart true starts it over.
            if (!aRestart && source.clip == clip && source.isPlaying)
            {
                return;
            }
            source.clip = clip;
            // With audio off, the clip is still assigned and the music flag stays on, but nothing
            // starts.
            if (GetAudioEnabled())
            {
                source.Play();
            }
        }

        // 关闭音乐开关并停止
        public static void StopMusic()
        {
            PlayerPrefs.SetInt(MUSIC_ENABLED_KEY, 0);
            MusicSource.Stop();
        }
    }
}

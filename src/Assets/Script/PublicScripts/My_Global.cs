/*
 * Keeps one persistent My_Global, made on first access to Instance. Its music state is seeded once
 * from DDPool: play only when audio and music are both enabled, otherwise mute.
 */
using UnityEngine;
using RENLAVO;

// 跨场景保留的全局状态：音乐按钮状态、背景音乐是否已开始、主场景入场动画是否已播放
public class My_Global : MonoBehaviour
{
    private static My_Global sInstance = null;
    public static My_Global Instance
    {
        get
        {
            if (sInstance == null)
            {
                CreateMyGlobal();
            }
            return sInstance;
        }
    }

    public MusicBtnState Cur_Music_State;
    public bool init_BGmusic;
    public bool Main场景动画播放;
    private bool mInited;

    public static void CreateMyGlobal()
    {
        if (sInstance != null)
        {
            return;
        }
        sInstance = DDDontDestroy.NewDontDestroyGO("My_Global").AddComponent<My_Global>();
        sInstance.Init_My_Global();
    }

    public void Init_My_Global()
    {
        if (mInited)
        {
            // Stops a repeat call from overwriting Cur_Music_State after it has changed.
            return;
        }
        mInited = true;
        Cur_Music_State = (DDPool.GetAudioEnabled() && DDPool.GetMusicEnabled()) ? MusicBtnState.play : MusicBtnState.mute;
    }
}

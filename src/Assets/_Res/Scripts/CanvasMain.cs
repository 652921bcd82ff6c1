/*
 * Drives the main menu. Start reads the seven saved sign-in days, works out whether today is
 * already signed, wipes a finished week, registers the sign-in and best-score listeners, and
 * starts or restores the main music. On the first visit in a session, StartAnimation slides the
 * title, the owl and the buttons in from off screen; later visits place them directly through
 * Set_Main_场景所有UI位置. Either path re-enables the buttons that Start disabled. Sign-in, start and
 * store go through Owl_Jump and its Click guard, while the other buttons share the Button_Scaling
 * guard.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using RENLAVO;
public class CanvasMain : MonoBehaviour
{
    public Button signInBt,  startBt,  storeBt,  shareBt,  helpBt,  musicBt,  appstBt,aapraiseBt;
    public Image musicImage;
    public Text BestScore_Text;
    public Sprite muteSprite;
    public Sprite musicSprite;
    public Sprite signIned_sprite;
    public Animator owl_Animator;

    public Transform title;
    public Transform ButtonParent;
    public Transform BestScore_tran;
    public Transform Target;
    Vector3 titleStartPos,titleEndPos;
    
    float time = 1f;
    /// <summary>
    /// Z value applied to the title on both the animated and the direct placement path.
    /// </summary>
    float depth = -1000f;

    /// <summary>
    /// Duration and peak scale of the pulse played on the small buttons before their action runs.
    /// </summary>
    float parentButtonTime = .5f;
    float parentButtonSize = 1.1f;

    /// <summary>
    /// Guard for Owl_Jump, separate from Button_Scaling, so a scene change cannot be started twice
    /// during the owl's jump.
    /// </summary>
    bool Click = false;

    /// <summary>
    /// Copy of the saved D1 to D7 values; -1 marks a day not yet signed, and any other value is
    /// compared with GamePref.Today.
    /// </summary>
    int[] signIndate;

    bool todaySignIn = false;

    List<Button> btnList;
    /// <summary>
    /// 菜单动画
    /// </summary>
    bool Button_Scaling = false;
    /// <summary>
    /// True only when all seven days are filled and the seventh equals today.
    /// </summary>
    bool allSignIned = false;
	void Start ()
    {
        My_Global.Instance.Init_My_Global();
        signIndate = new int[] { GamePref.sInstance.D1, GamePref.sInstance.D2, GamePref.sInstance.D3, GamePref.sInstance.D4, GamePref.sInstance.D5, GamePref.sInstance.D6, GamePref.sInstance.D7 };

        // Example: if all seven days are filled and D7 equals today, allSignIned is set; if D7 is
        // another day, the next block clears the week instead.
        if (signIndate[0] != -1 && signIndate[1] != -1 && signIndate[2] != -1 && signIndate[3] != -1 && signIndate[4] != -1 && signIndate[5] != -1 && signIndate[6] != -1)
        {
            ///说明这7天都签到了
            if (signIndate[6] == GamePref.Today)
            {
                allSignIned = true;
            }
        }

        if (signIndate[0] != -1 && signIndate[1] != -1 && signIndate[2] != -1 && signIndate[3] != -1 && signIndate[4] != -1 && signIndate[5] != -1 && signIndate[6] != -1)
        {
            // A completed week that ended on an earlier day is cleared and saved, but signIndate
            // keeps the values read above for the rest of Start.
            if (signIndate[6] != GamePref.Today)
            {
                GamePref.sInstance.D1 = -1;
                GamePref.sInstance.D2 = -1;
                GamePref.sInstance.D3 = -1;
                GamePref.sInstance.D4 = -1;
                GamePref.sInstance.D5 = -1;
                GamePref.sInstance.D6 = -1;
                GamePref.sInstance.D7 = -1;
                GamePref.sInstance.Save();
            }
        }

        if (!allSignIned)
        {

            // Today counts as signed if any of the seven stored days equals it.
            foreach (var item in signIndate)
            {
                if (item == GamePref.Today)
                {
                    todaySignIn = true;
                }
            }
        }

        if (todaySignIn || allSignIned)
        {
                signInBt.transform.Find("Image").GetComponent<Image>().sprite = signIned_sprite;
        }
        // This listener only swaps the button to the signed sprite when the sign-in event arrives.
        DDEvent.AddListener(this, GameEventType.SignIn_签到事件, (object obj) =>
            {
                signInBt.transform.Find("Image").GetComponent<Image>().sprite = signIned_sprite;
            }
        , null);


        btnList = new List<Button>() {signInBt, startBt, storeBt, shareBt, helpBt, musicBt, appstBt, aapraiseBt};
        // Buttons are disabled so nothing can be clicked mid-animation; UIAnimation or
        // Set_Main_场景所有UI位置 turns them back on.
        foreach (var item in btnList)
        {
            item.enabled = false;
        }
        // The flag lives in My_Global, so the intro plays once per session and later returns to
        // this scene skip it.
        if (!My_Global.Instance.Main场景动画播放)
        {
            StartCoroutine(StartAnimation());
            My_Global.Instance.Main场景动画播放 = true;
        }
        else
        {
            Set_Main_场景所有UI位置();///  为了让Main场景所有UI回到原处
        }

        signInBt.onClick.AddListener(ClickSignInButton);
        startBt.onClick.AddListener(ClickStartButton);
        storeBt.onClick.AddListener(ClickStoreButton);
        shareBt.onClick.AddListener(ClickShareButton);
        helpBt.onClick.AddListener(ClickHelpButton);
        appstBt.onClick.AddListener(ClickAppStoreButton);
        musicBt.onClick.AddListener(ClickMusicButton);
        aapraiseBt.onClick.AddListener(ClickAppariseButton);
        BestScore_Text.text = GamePref.sInstance.BestScore.ToString();
        DDEvent.AddListener(this, GameEventType.BestScore_最高分变更消息, (object obj) =>
        {
            BestScore_Text.text = GamePref.sInstance.BestScore.ToString();
        }, null);

        // On the first entry in a session, anything already playing is stopped if music and audio
        // are both on, then the main track starts and the music is marked as set up.
        if (!My_Global.Instance.init_BGmusic)
        {
            if (DDPool.GetMusicEnabled() && DDPool.GetAudioEnabled())
            {
                My_Global.Instance.Cur_Music_State = MusicBtnState.mute;
                DDPool.StopMusic();
            }

            My_Global.Instance.Cur_Music_State = MusicBtnState.play;
            DDPool.PlayMusic("Music/main_Bg_music", true, true);
            My_Global.Instance.init_BGmusic = true;
        }
        // When the stored state is play, the main track is stopped and started again on every
        // visit, so whatever track was playing is replaced by the main one. A muted state only
        // shows the mute icon.
        if (My_Global.Instance.Cur_Music_State == MusicBtnState.play)
        {
            musicImage.sprite = musicSprite;

            if (DDPool.GetMusicEnabled() && DDPool.GetAudioEnabled())
            {
                My_Global.Instance.Cur_Music_State = MusicBtnState.mute;
                DDPool.StopMusic();
            }

            My_Global.Instance.Cur_Music_State = MusicBtnState.play;
            DDPool.PlayMusic("Music/main_Bg_music", true, true);
            My_Global.Instance.init_BGmusic = true;
        }
        else
        {
            musicImage.sprite = muteSprite;
        }
    }
    /// <summary>
    /// Slides the sign-in button, best score, start, store and the bottom row in from outside the
    /// screen. The local time is 0, so the waits add no deliberate stagger. After one more second,
    /// an unsigned day opens the sign-in scene through Owl_Jump, and the buttons are enabled while
    /// the two-second slides are still finishing.
    /// </summary>
    IEnumerator UIAnimation()
    {
        float time = 0;
        UI_Animation_H(signInBt.gameObject, 0.53f, 1.5f, 0.85f);
        yield return new WaitForSeconds(time);
        UI_Animation_H(BestScore_tran.gameObject, 0.47f, -0.5f, 0.52f);
        yield return new WaitForSeconds(time);
        UI_Animation_H(startBt.gameObject, 0.36f, 1.5f, 0.5f);
        yield return new WaitForSeconds(time);
        UI_Animation_H(storeBt.gameObject, 0.24f, -0.5f, 0.5f);
        yield return new WaitForSeconds(time);
        UI_Animation_V(ButtonParent.gameObject, 0.5f, -0.2f, 0.1f);
        yield return new WaitForSeconds(1f);

        if (!allSignIned && !todaySignIn)
        {
            StartCoroutine(Owl_Jump("signIn", signInBt));
        }

        foreach (var item in btnList)
        {
            item.enabled = true;
        }
    }

    /// <summary>
    /// Horizontal slide at a fixed height y, from x = stx to x = endx, over two seconds with a
    /// back-style overshoot. Note that y is the first argument. The end values must match those in
    /// Set_Main_场景所有UI位置 or the two layouts would differ; for example, sign-in ends at (0.85, 0.53)
    /// in both.
    /// </summary>
    void UI_Animation_H(GameObject ui,float y,float stx,float endx)
    {
        float time = 2f;
        Vector2 start = DDPositionAt.getPositionAt(stx, y, true);// 在外屏缩放值位置
        Vector3 end = DDPositionAt.getPositionAt(endx, y, true);// 在外屏缩放值位置
        ui.transform.localPosition = start;
       ui.transform.DOLocalMove(end, time).SetEase(Ease.InOutBack, 1f, 0f);
    }

    /// <summary>
    /// Vertical counterpart with a fixed x; the bottom button row rises from y -0.2 to 0.1.
    /// </summary>
    void UI_Animation_V(GameObject ui, float x, float sty, float endy)
    {
        float time = 2f;
        Vector2 start = DDPositionAt.getPositionAt(x, sty, true);// 在外屏缩放值位置
        Vector3 end = DDPositionAt.getPositionAt(x, endy, true);// 在外屏缩放值位置
        ui.transform.localPosition = start;
        ui.transform.DOLocalMove(end, time).SetEase(Ease.InOutBack, 1f, 0f);
    }

    /// <summary>
    /// Converts x and y to a local position, then replaces its z with _depth.
    /// </summary>
    void SetUI位置(Transform ui, float x, float y,float _depth)
    {
        Vector3 vec = DDPositionAt.getPositionAt(x, y, true);
        vec = new Vector3(vec.x, vec.y, _depth);
        ui.transform.localPosition = vec;
    }
    /// <summary>
    /// Direct layout used once the intro has played: it uses the same end points as the animations,
    /// puts the title at depth, resets the owl's scale and enables the buttons at once.
    /// </summary>
    void Set_Main_场景所有UI位置()
    {
        SetUI位置(title, 0.5f, 0.77f, depth);
        title.Find("mainSceneOwl").localScale = Vector3.one;
        SetUI位置(signInBt.transform, 0.85f, 0.53f, 0);
        SetUI位置(BestScore_tran.transform, 0.52f, 0.47f, 0);// 在外屏缩放值位置
        SetUI位置(startBt.transform, 0.5f, 0.36f, 0);// 在外屏缩放值位置
        SetUI位置(storeBt.transform, 0.5f, 0.24f, 0);// 在外屏缩放值位置
        SetUI位置(ButtonParent.transform, 0.5f, 0.1f, 0);// 在外屏缩放值位置
        foreach (var item in btnList)
        {
            item.enabled = true;
        }
    }

    /// <summary>
    /// The title drops from y 1.2 to 0.77 over two seconds while UIAnimation runs alongside.
    /// Halfway through, the owl is lifted 300 local units and falls back over one second while
    /// scaling to 1.
    /// </summary>
    IEnumerator StartAnimation()
    {
        float time = 2f;
        titleStartPos = DDPositionAt.getPositionAt(.5f, 1.2f, true);
        title.transform.localPosition = new Vector3(titleStartPos.x, titleStartPos.y, depth);
        titleEndPos = DDPositionAt.getPositionAt(.5f, .77f, true);
        titleEndPos = new Vector3(titleEndPos.x, titleEndPos.y, depth);
        title.transform.DOLocalMove(titleEndPos, time).SetEase(Ease.InOutBack, 1f, 0f);

        StartCoroutine(UIAnimation());

        yield return new WaitForSeconds(time * .5f);


        float owl_time = 1f;
        // The scene position is saved before the lift so the owl lands exactly where it was
        // placed.
        Vector3 start = owl_Animator.transform.localPosition;
        owl_Animator.transform.localPosition += new Vector3(0, 300, 0);
        owl_Animator.transform.DOScale(1, owl_time).SetEase(Ease.InOutSine, 1f, 0f);
        owl_Animator.transform.DOLocalMove(start, owl_time).SetEase(Ease.OutExpo, 1f, 0f);



    }

    public void ClickSignInButton()
    {
        StartCoroutine(Owl_Jump("signIn", signInBt));
    }

    /// <summary>
    /// While Enter_新手引导 is -1, the start button opens the help scene instead of the level.
    /// </summary>
    public void ClickStartButton()
    {
        if (GamePref.sInstance.Enter_新手引导 == -1)
        {
            StartCoroutine(Owl_Jump("help", helpBt));
        }
        else
        {
            StartCoroutine(Owl_Jump("level", startBt));
        }

    }
    public void ClickStoreButton()
    {
        StartCoroutine(Owl_Jump("store", storeBt));
    }

    /// <summary>
    /// Plays the owl's jump and flashes the pressed button's image, except for help, then waits
    /// 0.75 seconds before changing scene. The level goes through LoadRoot and every other name
    /// goes through PushScene. Click stays set for the whole wait, so repeat clicks on these
    /// buttons are ignored.
    /// </summary>
    IEnumerator Owl_Jump(string sceneName,Button bt)
    {
        if (!Click)
        {
            Click = true;
            float time = 1.5f;
            GamePool.SpawnButtonAudio(this);
            owl_Animator.SetTrigger("jump");
            if (sceneName != "help")
            {
                bt.transform.Find("Image").GetComponent<Image>().DOFade(.5f, time * .5f).SetEase(Ease.InOutFlash, 2f, 0f);
            }
            yield return new WaitForSeconds(time * .5f);

            if (sceneName == "level")
            {
                DDLoadLevel.LoadRoot(sceneName);
            }
            else if (sceneName == "help")
            {
                DDLoadLevel.PushScene(sceneName);
            }
            else
            {
                DDLoadLevel.PushScene(sceneName);
            }
            // Cleared after the scene call so a later click can start another jump.
            Click = false;
        }
    }

    /// <summary>
    /// The same toggle as on the game-over panel, but it restarts the main track; playing means
    /// both audio flags are on.
    /// </summary>
    void ClickMusicButton()
    {
        if (!Button_Scaling)
        {
            
            Button_Scaling = true;
           
            GamePool.SpawnButtonAudio(this); 
            if (DDPool.GetAudioEnabled() && DDPool.GetMusicEnabled())  //关闭音乐
            {
                My_Global.Instance.Cur_Music_State = MusicBtnState.mute;
                DDPool.StopMusic();
                musicImage.sprite = muteSprite;
            }
            else
            {
                My_Global.Instance.Cur_Music_State = MusicBtnState.play;
                DDPool.PlayMusic("Music/main_Bg_music", true, false);
                musicImage.sprite = musicSprite;
            }
            musicImage.SetNativeSize();
            ///动画
            musicImage.transform.DOScale(parentButtonSize, parentButtonTime).SetEase(Ease.InOutFlash, 2f, 0f).OnComplete(() =>
                {
                    Button_Scaling = false;
                });
        }
    }

        /// <summary>
        /// Sharing starts only after the pulse completes, at the same moment the flag is released.
        /// </summary>
        public void ClickShareButton()
        {
            if (!Button_Scaling)
        {
            Button_Scaling = true;
            GamePool.SpawnButtonAudio(this);
            shareBt.transform.Find("Image").DOScale(parentButtonSize, parentButtonTime).SetEase(Ease.InOutFlash, 2f, 0f).OnComplete(() =>
                {
                    Button_Scaling = false;
                    DDShare.DoShareNative(null);
                });
        }
    }
    /// <summary>
    /// Reaches help directly without the owl jump, so Click does not guard this path.
    /// </summary>
    void ClickHelpButton()
    {
        if (!Button_Scaling)
        {
            Button_Scaling = true;
            GamePool.SpawnButtonAudio(this);
            helpBt.transform.Find("Image").DOScale(parentButtonSize, parentButtonTime).SetEase(Ease.InOutFlash, 2f, 0f).OnComplete(() =>
                {
                    Button_Scaling = false;
                    DDLoadLevel.PushScene("help");
                });
        }
    }
    void ClickAppStoreButton()
    {
        if (!Button_Scaling)
        {
            Button_Scaling = true;
            GamePool.SpawnButtonAudio(this);
            appstBt.transform.Find("Image").DOScale(parentButtonSize, parentButtonTime).SetEase(Ease.InOutFlash, 2f, 0f).OnComplete(() =>
                {
                    Button_Scaling = false;
                    DDMoreApps.Open();
                });
        }
    }

    /// <summary>
    /// Opens the rating prompt once the pulse ends.
    /// </summary>
    void ClickAppariseButton()
    {
        if (!Button_Scaling)
        {
            Button_Scaling = true;
            GamePool.SpawnButtonAudio(this);
            aapraiseBt.transform.Find("Image").DOScale(parentButtonSize, parentButtonTime).SetEase(Ease.InOutFlash, 2f, 0f).OnComplete(() =>
            {
                Button_Scaling = false;

                DDReview.Review评论评星();
            });
        }
    }
    
}

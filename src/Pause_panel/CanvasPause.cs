/*
 * Runs the pause overlay. On start it fades the backdrop in from transparent and slides the panel
 * down from a start point to the origin. It attaches the button handlers only when that slide has
 * finished, so clicks during the entrance do nothing. The handlers share one busy flag, so only
 * one animation runs at a time. Close, resume, restart and home flash the button's child image,
 * then fade the backdrop and slide the panel back to its start point before they pop the scene or
 * load a root scene; music, share and app-store pulse a scale instead.
 */
using UnityEngine;
using RENLAVO;
using UnityEngine.UI;
using DG.Tweening;


public class CanvasPause : MonoBehaviour {
    #region VAR
    /// <summary>
    /// These six are found by scene path in Start; Home_Button is the only button assigned from the
    /// inspector.
    /// </summary>
    Button Close_Button;
    Button Restart_Button;
    Button Resume_Button;
    Button Music_Button;
    Button Share_Button;
    Button AppStore_Button;
    public Button Home_Button;
    /// <summary>
    /// Seconds for both the backdrop fade and the panel slide, on the way in and on the way out.
    /// </summary>
    float time = 1f;
    /// <summary>
    /// The point the panel starts from and returns to on every dismiss path.
    /// </summary>
    Vector3 startPos;
    Image ABG;
    float flash_time = 0.3f;
    /// <summary>
    /// Busy flag shared by every handler. A click sets it, and only the last tween callback clears
    /// it, so clicks made while an animation runs are ignored.
    /// </summary>
    bool Button_Scaling = false;
    public RectTransform Pause_panel;
    public Sprite muteSprite;
    public Sprite musicSprite;
    public Image musicImage;
    #endregion VAR

    #region INIT
    // Use this for initialization
    void Start() {
        if (My_Global.Instance.Cur_Music_State == MusicBtnState.mute) {
            musicImage.sprite = muteSprite;
        }
        else {
            musicImage.sprite = musicSprite;
        }

        startPos = DDPositionAt.getPositionAt(0.5f, 1.5f) + DDPositionAt.getCenter中心坐标();

        ABG = transform.GetComponent<Image>();

        // A zero-duration fade sets alpha to 0 at once, so the one-second fade to 1 starts from
        // transparent.
        ABG.DOFade(0, 0);
        ABG.DOFade(1, time);

        Pause_panel.transform.localPosition = startPos;

        // GameObject.Find returns only active objects, so each path must name an active object
        // that has a Button; otherwise GetComponent is called on null.
        Close_Button = GameObject.Find(PauseSceneUiStrName.Close_Button).GetComponent<Button>();
        Restart_Button = GameObject.Find(PauseSceneUiStrName.Restart_Button).GetComponent<Button>();
        Resume_Button = GameObject.Find(PauseSceneUiStrName.Resume_Button).GetComponent<Button>();
        Music_Button = GameObject.Find(PauseSceneUiStrName.Music_Button).GetComponent<Button>();
        Share_Button = GameObject.Find(PauseSceneUiStrName.Share_Button).GetComponent<Button>();
        AppStore_Button = GameObject.Find(PauseSceneUiStrName.AppStore_Button).GetComponent<Button>();

        // With OutBack, the 1 is the overshoot, so the panel passes the origin slightly before it
        // settles.
        Tweener tween = Pause_panel.transform.DOLocalMove(Vector3.zero, time).SetEase(Ease.OutBack, 1, 1); ;
        // Start runs once, so each listener is added once, and only after the entrance slide
        // completes.
        tween.OnComplete(delegate () {
            Close_Button.onClick.AddListener(Click_Close_Button);
            Restart_Button.onClick.AddListener(Click_ReStart_Button);
            Resume_Button.onClick.AddListener(Click_Continue_Button);
            Music_Button.onClick.AddListener(Click_Music_Button);
            Share_Button.onClick.AddListener(Click_Share_Button);
            AppStore_Button.onClick.AddListener(Click_AppStore_Button);
            Home_Button.onClick.AddListener(Click_Home_Button);
        });
    }
    #endregion INIT

    #region BUTTON_CLICK
    void Click_Close_Button() {
        if (!Button_Scaling) {
            //button音效
            GamePool.SpawnButtonAudio(this);
            Button_Scaling = true;

            // With a Flash ease, the 2 is the number of flashes. An even count ends at the
            // starting value, so the image dips toward alpha 0.5 and comes back.
            Tweener tween = Close_Button.transform.Find("Image").GetComponent<Image>().DOFade(0.5f, flash_time).SetEase(Ease.InOutFlash, 2, 0f);
            tween.OnComplete(delegate () {
                // The fade and the slide run together for `time`; only the slide's completion pops
                // the scene.
                transform.gameObject.GetComponent<Image>().DOFade(0, time);
                // With InBack and overshoot 2, the panel pulls back a little before it leaves.
                Tweener child_tween = Pause_panel.DOLocalMove(startPos, time).SetEase(Ease.InBack, 2, 0f);
                child_tween.OnComplete(delegate () {
                    Button_Scaling = false;
                    DDLoadLevel.PopScene(1);
                });
            });
        }
    }
    /// <summary>
    /// Same sequence as close, except the slide out uses the default ease.
    /// </summary>
    void Click_Continue_Button() {
        if (!Button_Scaling) {
            Button_Scaling = true;
            //button音效
            GamePool.SpawnButtonAudio(this);

            Tweener tween = Resume_Button.transform.Find("Image").GetComponent<Image>().DOFade(0.5f, flash_time).SetEase(Ease.InOutFlash, 2, 0f);
            tween.OnComplete(delegate () {
                transform.gameObject.GetComponent<Image>().DOFade(0, time);
                Tweener child_tween = Pause_panel.DOLocalMove(startPos, time);
                child_tween.OnComplete(delegate () {
                    Button_Scaling = false;
                    DDLoadLevel.PopScene(1);
                });

            });
        }
    }
    /// <summary>
    /// Instead of popping the overlay, this ends by loading the "level" root scene.
    /// </summary>
    void Click_ReStart_Button() {
        if (!Button_Scaling) {
            Button_Scaling = true;
            //button音效
            GamePool.SpawnButtonAudio(this);

            Tweener tween = Restart_Button.transform.Find("Image").GetComponent<Image>().DOFade(0.5f, flash_time).SetEase(Ease.InOutFlash, 2, 0f);
            tween.OnComplete(delegate () {
                transform.gameObject.GetComponent<Image>().DOFade(0, time);
                Tweener child_tween = Pause_panel.DOLocalMove(startPos, time);
                child_tween.OnComplete(delegate () {
                    Button_Scaling = false;
                    DDLoadLevel.LoadRoot("level");
                });
            });
        }
    }
    /// <summary>
    /// Same exit animation, ending in the "main" root scene.
    /// </summary>
    void Click_Home_Button() {
        if (!Button_Scaling) {
            Button_Scaling = true;
            //button音效
            GamePool.SpawnButtonAudio(this);
            Tweener tween = Home_Button.transform.Find("Image").GetComponent<Image>().DOFade(0.5f, flash_time).SetEase(Ease.InOutFlash, 2, 0f);
            tween.OnComplete(delegate () {
                transform.gameObject.GetComponent<Image>().DOFade(0, time);
                Tweener child_tween = Pause_panel.DOLocalMove(startPos, time);
                child_tween.OnComplete(delegate () {
                    Button_Scaling = false;
                    DDLoadLevel.LoadRoot("main");
                });
            });
        }
    }
    /// <summary>
    /// Target scale and duration of the pulse. Because the flash count is even, the scale ends back
    /// where it began.
    /// </summary>
    float parentButtonSize = 1.2f;
    float parentButtonTime = .5f;
    public void Click_Music_Button() {
        if (!Button_Scaling) {
            Button_Scaling = true;

            //音乐验证
            GamePool.SpawnButtonAudio(this);
            // Music is muted only when audio and music are both enabled. Any other mix, for
            // example audio on and music off, takes the play branch.
            if (DDPool.GetAudioEnabled() && DDPool.GetMusicEnabled()) {
                //关
                My_Global.Instance.Cur_Music_State = MusicBtnState.mute;
                DDPool.StopMusic();
                musicImage.sprite = muteSprite;
            }
            else {
                //开
                My_Global.Instance.Cur_Music_State = MusicBtnState.play;
                DDPool.PlayMusic("Music/level_Bg_music", true);
                musicImage.sprite = musicSprite;
            }
            // Resizes the image to the pixel size of the sprite that was just set.
            musicImage.SetNativeSize();

            // The pulse scales the icon itself, and the busy flag clears when the pulse ends.
            Tweener tween = musicImage.transform.DOScale(parentButtonSize, parentButtonTime).SetEase(Ease.InOutFlash, 2, 0f);
            tween.OnComplete(delegate () {
                Button_Scaling = false;
            });
        }
    }
    void Click_Share_Button() {
        if (!Button_Scaling) {
            Button_Scaling = true;
            GamePool.SpawnButtonAudio(this);

            // The pulse finishes and the flag clears before the share call is made.
            Tweener tween = Share_Button.transform.Find("Image").DOScale(parentButtonSize, parentButtonTime).SetEase(Ease.InOutFlash, 2, 0f);
            tween.OnComplete(delegate () {
                Button_Scaling = false;
                DDShare.DoShareNative();
            });
        }
    }

    void Click_AppStore_Button() {
        if (!Button_Scaling) {
            Button_Scaling = true;
            GamePool.SpawnButtonAudio(this);
            // Same pattern as share; the more-apps call runs after the pulse.
            Tweener tween = AppStore_Button.transform.Find("Image").DOScale(parentButtonSize, parentButtonTime).SetEase(Ease.InOutFlash, 2, 0f);
            tween.OnComplete(delegate () {
                Button_Scaling = false;
                DDMoreApps.Open();
            });
        }
    }

    #endregion BUTTON_CLICK
}

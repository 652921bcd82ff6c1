/*
 * Runs the game-over panel. On start it slides the panel root in from above the screen while
 * fading in the backdrop, counts the score up, and records a new best score. It also shows the
 * near-miss text when the best score was missed by less than 100. All buttons share one
 * Button_Scaling flag, so while one button's tween runs the others ignore clicks. Close and
 * restart slide the panel out before loading a scene, and continue hands play back to Grid only
 * after a successful rewarded ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using RENLAVO;
public class CanvasGameover : MonoBehaviour
{
    public Button closeBt,  continueBt,  restartBt,  musicBt,  shareBt,  appStBt;
    public Text scoreText,highestText;
    public GameObject Word_Text;
    Vector3 startPos;
    
    float time = .5f;
    float flash_time = .3f;
    public RectTransform root;
    Image Abg_image;
	void Awake () {
        // Off-screen start point, computed once in Awake so the opening tween and every closing
        // tween slide between this same spot and the local origin.
        startPos = DDPositionAt.getPositionAt(.5f, 1.5f, true) + DDPositionAt.getCenter中心坐标(true);
	}
    /// <summary>
    /// Guards every button handler: it is set when a click is accepted and cleared in that button's
    /// tween callback, so further clicks during the animation are dropped.
    /// </summary>
    bool  Button_Scaling = false;
    public Sprite muteSprite;
    public Sprite musicSprite;
    public Image musicImage;
    // Use this for initialization
    void Start () {
        GamePool.Spawn_Gameover_Gameover_Music(this);
        // The icon follows the stored music state in My_Global, not the live audio flags that the
        // music button checks.
        if(My_Global.Instance.Cur_Music_State == MusicBtnState.mute)
        {
            musicImage.sprite = muteSprite;
        }
        else
        {
            musicImage.sprite = musicSprite;
        }
        Abg_image = GetComponent<Image>();
        // The backdrop starts transparent and the panel starts at startPos, then both tween in
        // over the same half second so they finish together.
        Abg_image.DOFade(0, 0);
        root.localPosition = (startPos);
        Word_Text.SetActive(false);
        Abg_image.DOFade(1, time);
        root.DOLocalMove(Vector3.zero, time).SetEase(Ease.OutBack, 1f, 0f);

        // Without a Grid the score is not animated, no best score is recorded and highestText
        // keeps its scene value.
        if (Grid.Instance != null)
        {
            StartCoroutine(ScoreAnimation(Grid.Instance.CurScore));
            // The best score is raised before it is shown and before the near-miss check, so on a
            // new record the best equals the score and the word text stays hidden.
            if(Grid.Instance.CurScore > GamePref.sInstance.BestScore)
            {
                GamePref.sInstance.BestScore = Grid.Instance.CurScore;
            }
            highestText.text = GamePref.sInstance.BestScore.ToString();

            // Near-miss example: best 450 and score 380 give a gap of 70, so the text pops in over
            // two seconds; a gap of 100 or more keeps it hidden.
            if (GamePref.sInstance.BestScore > Grid.Instance.CurScore && (GamePref.sInstance.BestScore - Grid.Instance.CurScore) < 100)
            {
                Word_Text.transform.localScale = Vector3.zero;
                Word_Text.SetActive(true);
                Word_Text.transform.DOScale(1, 2).SetEase(Ease.OutBack, 2f, 0f);
            }
        }





        closeBt.onClick.AddListener(Click_Close_Button);
        continueBt.onClick.AddListener(Click_Continue_Button);
        restartBt.onClick.AddListener(Click_ReStart_Button);
        musicBt.onClick.AddListener(Click_Music_Button);
        shareBt.onClick.AddListener(Click_Share_Button);
        appStBt.onClick.AddListener(Click_AppStore_Button);

    }

    /// <summary>
    /// Counts the shown score from 0 up to number, moving 0.02 of the way every 0.02 seconds, which
    /// is about fifty steps or one second. For 500 the first values are 10, 20, 30. Lerp clamps the
    /// weight, so no step passes number.
    /// </summary>
    IEnumerator ScoreAnimation(float number)
    {
        float count = 0;
        float weight = 0;
        while (weight < 1)
        {
            scoreText.text = ((int)Mathf.Lerp(count, number, weight += .02f)).ToString();
            yield return new WaitForSeconds(.02f);
        }
    }

    public void Click_Close_Button()
    {

        if (!Button_Scaling)
        {
            ///音效
            GamePool.SpawnButtonAudio(this); 
            Button_Scaling = true;

            Abg_image.DOFade(0, time);


            // The button image flashes first, and only after that does the panel slide out; the
            // flag is cleared just before the main scene is loaded.
            closeBt.transform.Find("Image").GetComponent<Image>().DOFade(.5f, flash_time).SetEase(Ease.Flash, 2f, 0f).OnComplete(() =>
            {
                root.transform.DOLocalMove(startPos, time).SetEase(Ease.InBack, 2f, -1f).OnComplete(() =>
                {
                    Button_Scaling = false;
                    DDLoadLevel.LoadRoot("main");
                });
            });

        }
    }

    public void Click_Continue_Button()
    {
        if (!Button_Scaling)
        {
            GamePool.SpawnButtonAudio(this);
            Button_Scaling = true;
            continueBt.transform.Find("Image").GetComponent<Image>().DOFade(.5f, flash_time).SetEase(Ease.Flash, 2f, 0f).OnComplete(() =>
                    {
                        // Unlike the other buttons, the flag is cleared when the flash ends and
                        // before the ad runs, so clicks are accepted again while the ad is
                        // pending.
                        Button_Scaling = false;

                        DDAd.sInstance.RewardAdShow((bool aSuccess) =>
                        {
                            // When aSuccess is false the panel stays up and nothing else changes.
                            if (!aSuccess)
                            {
                                return;
                            }

                            ///继续游戏
                            Abg_image.DOFade(0, time);
                      
                                // Grid is resumed only after the panel has slid away and this
                                // scene has been popped.
                                root.transform.DOLocalMove(startPos, time).OnComplete(() =>
                                    {
                                        DDLoadLevel.PopScene(1);
                                        Grid.Instance.Click_Continue();
                                        Grid.Instance.ReinstateBgFade();//重置背景透明度
                                    });
       
                        });
                    }
            );
        }
    }

    public void Click_ReStart_Button()
    {
        if (!Button_Scaling)
        {
            GamePool.SpawnButtonAudio(this);
            Button_Scaling = true;
            Abg_image.DOFade(0, time);


            restartBt.transform.Find("Image").GetComponent<Image>().DOFade(.5f, flash_time).SetEase(Ease.Flash, 2f, 0f).OnComplete(() =>
            {
                root.transform.DOLocalMove(startPos, time).OnComplete(() =>
                {
                    Button_Scaling = false;
                    DDLoadLevel.LoadRoot("level");
                });
            });
        }
    }

    public void Click_Music_Button()
    {
        if (!Button_Scaling)
        {
            Button_Scaling = true;
            ///音效
            GamePool.SpawnButtonAudio(this); 
            // The choice is made from the live enabled flags, and both must be on to count as
            // playing. The result is written to Cur_Music_State so the icon here and in the main
            // menu agree.
            if (DDPool.GetAudioEnabled() && DDPool.GetMusicEnabled())
            {
                My_Global.Instance.Cur_Music_State = MusicBtnState.mute;
                DDPool.StopMusic();
                musicImage.sprite = muteSprite;
            }
            else
            {
                My_Global.Instance.Cur_Music_State = MusicBtnState.play;
                DDPool.PlayMusic("Music/level_Bg_music", true, false);
                musicImage.sprite = musicSprite;
            }
            // The mute and music sprites may differ in size, so the image is resized to the new
            // sprite.
            musicImage.SetNativeSize();
            // The flag is released only when this half-second pulse on the button image finishes.
            musicBt.transform.Find("Image").DOScale(1.2f, .5f).SetEase(Ease.InOutFlash, 2f, 0f).OnComplete(() =>
            {
                Button_Scaling = false;
            });
        }
    }

    public void Click_Share_Button()
    {
        if (!Button_Scaling)
        {
            Button_Scaling = true;
            GamePool.SpawnButtonAudio(this);
            shareBt.transform.Find("Image").DOScale(1.2f, .5f).SetEase(Ease.InOutFlash, 2f, 0f).OnComplete(() =>
            {
                Button_Scaling = false;
                DDShare.DoShareNative(null);
            });
        }
    }
    void Click_AppStore_Button()
    {
        if (!Button_Scaling)
        {
            Button_Scaling = true;
            GamePool.SpawnButtonAudio(this);
            appStBt.transform.Find("Image").DOScale(1.2f, .5f).SetEase(Ease.InOutFlash, 2f, 0f).OnComplete(() =>
            {
                Button_Scaling = false;
                DDMoreApps.Open();
            });
        }
    }
}

/*
 * Runs a seven-day sign-in panel. Awake loads one stored value per day from GamePref, and -1 is
 * treated as unclaimed. Start slides the panel in and calls InitSignInButton, which ticks claimed
 * days and puts the owl marker on the current slot. It then either enables the first unclaimed
 * button or, if today is already stored, starts MyTimer, which counts down to midnight. A claim
 * grants the tag-chosen reward through SaveGamePref and plays ItemAnimation; when the item is
 * dismissed, the countdown starts, and when it passes zero the next button unlocks.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using RENLAVO;

public class CanvasSignIn :MonoBehaviour {
    #region PubVar

    /// <summary>
    /// Awake sets this to the latest instance, and nothing here clears it.
    /// </summary>
    public static CanvasSignIn Instance;
    public RectTransform Root;

    public Button Close_Button;
    public GameObject owl;
    /// <summary>
    /// p1_p7, btn1_btn7 and rewards are indexed per day alongside d1_d7. The loops use their
    /// lengths to index d1_d7, so none may hold more than seven entries.
    /// </summary>
    public Transform[] p1_p7;
    /// <summary>
    /// The reward item and its Point child are placed at z = -300 in local space.
    /// </summary>
    float zPix = 300;
    float time = 0.5f;
    float rootTime = 1f;
    Image ABG;
    /// <summary>
    /// -1 means unclaimed; any other value is the GamePref.Today value stored when that day was
    /// claimed.
    /// </summary>
    int[] d1_d7;
    public Button[] btn1_btn7;
    public GameObject[] rewards;

    int allTime;    //一天的总秒数
    int curTime;    //当前的秒数
    /// <summary>
    /// Seconds left until midnight; MyTimer lowers it by one each second.
    /// </summary>
    float remainTime;  //剩余的时间

    Vector3 startPos;
    Vector3 endPos;

    int h;
    int m;
    int s;

    /// <summary>
    /// Listener closures read these fields at click time. If MyTimer reassigns them, any existing
    /// listener acts on the new values.
    /// </summary>
    Button CurButton;
    GameObject CurReward;
    /// <summary>
    /// Slot of the current day; the countdown always targets curIndex + 1.
    /// </summary>
    int curIndex;
    bool todaySignIn = false;
    bool isSign;
    /// <summary>
    /// Set by clicking the reward item, which skips the three-second auto-dismiss.
    /// </summary>
    bool isclick;
    #endregion PubVar
    #region InitMethod
    void Awake() {
        Instance = this;
        //获取签到日期数组
        d1_d7 = new int[]
        {
            GamePref.sInstance.D1,
            GamePref.sInstance.D2,
            GamePref.sInstance.D3,
            GamePref.sInstance.D4,
            GamePref.sInstance.D5,
            GamePref.sInstance.D6,
            GamePref.sInstance.D7
        };

        startPos = DDPositionAt.getPositionAt(0.5f, 1.5f) + DDPositionAt.getCenter中心坐标();
        // The mirror of startPos through the origin, so a dismissed reward leaves on the side
        // opposite to where it entered.
        endPos = startPos * -1f;
        allTime = 60 * 60 * 24;//86400
    }

    void Start() {

        ABG = GetComponent<Image>();

        // Zero duration makes the backdrop transparent at once before the one-second fade in.
        ABG.DOFade(0, 0);
        transform.localPosition = Vector3.zero;
        this.Root.localPosition = startPos;
        ABG.DOFade(1, rootTime);
        this.Root.DOLocalMove(Vector3.zero, rootTime).SetEase(Ease.OutBack, 1, 0f);

        Close_Button.onClick.AddListener(Click_Close_Button);

        InitSignInButton();
        // Null when today is already claimed or no slot is unclaimed; then no sign-in listener is
        // added.
        if (CurButton != null) {
            CurButton.onClick.AddListener(delegate () { Click_SignIn_Button(CurReward, CurButton); }); //闭包  内部使用函数的参数
        }
    }



    #endregion InitMethod

    #region PuzzleFuction
    IEnumerator MyTimer() {
        // Only slots 0 to 5 have a next day, so from the seventh slot no countdown runs.
        if (curIndex <= 5) {
            while (remainTime >= 0) {
                // Example: remainTime 3725 gives h 1, m (3725-3600)/60 = 2, s 125-120 = 5, shown
                // as 01:02:05.
                h = (int)remainTime / 3600;
                m = (int)((remainTime - h * 3600) / 60);
                s = (int)(remainTime - h * 3600 - m * 60);
                btn1_btn7[curIndex + 1].transform.Find("Timer_Text").GetComponent<Text>().text = $"{h:D2}:{m:D2}:{s:D2}";
                // WaitForSeconds uses scaled game time, so the text updates about once per second.
                yield return new WaitForSeconds(1f);
                remainTime--;
            }
            // The loop exits only once remainTime drops below zero, so this block runs after any
            // completed countdown.
            if (remainTime < 0) {
                btn1_btn7[curIndex + 1].transform.Find("Timer_Text").gameObject.SetActive(false);
                owl.transform.DOMove(p1_p7[curIndex + 1].position, 1f);
                btn1_btn7[curIndex + 1].enabled = true;
                btn1_btn7[curIndex + 1].transform.Find("Image").gameObject.SetActive(false);
                CurButton = btn1_btn7[curIndex + 1];
                CurReward = rewards[curIndex + 1];
                // Advancing curIndex makes the next claim save into the slot that was just
                // unlocked.
                curIndex++;
                CurButton.onClick.AddListener(delegate () { Click_SignIn_Button(CurReward, CurButton); });
            }
        }

    }


    void InitSignInButton() {
        // First pass: each unclaimed day shows its "Image" child and has its Button disabled.
        for (int i = 0; i < btn1_btn7.Length; i++) {
            if (d1_d7[i] == -1) {
                btn1_btn7[i].transform.Find("Image").gameObject.SetActive(true);
                btn1_btn7[i].enabled = false;
            }
        }

        // Second pass: each claimed day is flagged on its Day_Button, hides its timer and shows
        // any "GouZi" child under "pos", inactive ones included.
        for (int i = 0; i < btn1_btn7.Length; i++) {
            if (d1_d7[i] != -1) {
                btn1_btn7[i].GetComponent<Day_Button>().isSignIn = true;
                btn1_btn7[i].transform.Find("Timer_Text").gameObject.SetActive(false);
                btn1_btn7[i].enabled = false;
                Transform[] CurChildren = btn1_btn7[i].transform.Find("pos").GetComponentsInChildren<Transform>(true);
                foreach (Transform child in CurChildren) {
                    if (child.gameObject.name == "GouZi") {
                        child.gameObject.SetActive(true);
                    }
                }
            }
        }

        // If several slots hold today's value, the last match sets curIndex.
        for (int i = 0; i < p1_p7.Length; i++) {
            if (d1_d7[i] == GamePref.Today) {
                todaySignIn = true;
                curIndex = i;
            }
        }

        if (todaySignIn) {
            CurButton = null;

            owl.transform.position = p1_p7[curIndex].position;
            btn1_btn7[curIndex].transform.Find("Image").gameObject.SetActive(false);

            // Example: at 18:30:00, curTime is 66600 and remainTime is 86400 - 66600 = 19800
            // seconds.
            h = DateTime.Now.Hour;
            m = DateTime.Now.Minute;
            s = DateTime.Now.Second;
            curTime = h * 60 * 60 + m * 60 + s;//手机的当前时间的秒数

            remainTime = allTime - curTime;//剩余时间

            StartCoroutine(MyTimer());
        }


        // Runs only if today is unclaimed and picks the lowest -1 slot; {a, b, -1, ...} with
        // neither a nor b today selects index 2.
        for (int i = 0; i < p1_p7.Length; i++) {
            if (d1_d7[i] == -1 && !todaySignIn) {
                curIndex = i;
                owl.transform.position = p1_p7[i].position;
                btn1_btn7[i].enabled = true;
                btn1_btn7[i].transform.Find("Image").gameObject.SetActive(false);
                CurButton = btn1_btn7[i];
                CurReward = rewards[i];

                break;
            }
        }
    }




    void Click_SignIn_Button(GameObject reward, Button btn) {

        // Rechecked on every click, so once SaveGamePref writes today into d1_d7, a second claim
        // on the same day does nothing.
        isSign = false;
        for (int i = 0; i < d1_d7.Length; i++) {
            if (d1_d7[i] == GamePref.Today) {
                isSign = true;
            }
        }

        if (isSign == false) {

            DDEvent.SendEvent(GameEventType.SignIn_签到事件);

            SaveGamePref();

            //打开奖励，结束打开
            StartCoroutine(ItemAnimation(CurReward, curIndex));
        }
    }
    /// <summary>
    /// The reward depends on CurReward's tag, not on curIndex. A tag outside day1 to day7 grants
    /// nothing, but Save still runs and d1_d7[curIndex] is still set.
    /// </summary>
    void SaveGamePref() {

        //保存签到日期，以及数量
        if (CurReward.tag == "day1") {//ClearOne
            GamePref.sInstance.ClearOne++;
            GamePref.sInstance.D1 = GamePref.Today;
        }
        else if (CurReward.tag == "day2") {//X2
            GamePref.sInstance.X2++;
            GamePref.sInstance.D2 = GamePref.Today;
        }
        else if (CurReward.tag == "day3") {//RefreshOneGrid
            GamePref.sInstance.RefreshOneGrid++;
            GamePref.sInstance.D3 = GamePref.Today;
        }
        else if (CurReward.tag == "day4") {//ClearOne ＋RefreshOneGrid
            GamePref.sInstance.ClearOne++;
            GamePref.sInstance.RefreshOneGrid++;
            GamePref.sInstance.D4 = GamePref.Today;
        }
        else if (CurReward.tag == "day5") {//X2
            GamePref.sInstance.X2 += 2;
            GamePref.sInstance.D5 = GamePref.Today;

        }
        else if (CurReward.tag == "day6") {//RefreshOneGrid
            GamePref.sInstance.RefreshOneGrid += 2;
            GamePref.sInstance.D6 = GamePref.Today;
        }
        else if (CurReward.tag == "day7") {//ClearOne ＋RefreshOneGrid
            GamePref.sInstance.ClearOne += 2;
            GamePref.sInstance.RefreshOneGrid++;
            GamePref.sInstance.D7 = GamePref.Today;
        }

        GamePref.sInstance.Save();
        // Updates the in-memory copy so later checks see the claim without reading GamePref again.
        d1_d7[curIndex] = GamePref.Today;
    }
    IEnumerator ItemAnimation(GameObject reward, int btnIndex) {

        GamePool.Spawn_Store_SignIn_Item_Music(this);

        GameObject item = Instantiate(reward, this.transform);
        Image itemImage = item.GetComponent<Image>();
        itemImage.DOFade(0, 0);
        item.transform.localPosition = -Vector3.forward * zPix;

        Transform child = item.transform.Find("Point");
        // Point starts at startPos and slides to the origin over `time` while the item fades in.
        child.localPosition = startPos - Vector3.forward * zPix;

        itemImage.DOFade(1, time);
        child.transform.DOLocalMove(Vector3.zero - Vector3.forward * zPix, time);
        // The Button is added only after the entrance finishes.
        yield return new WaitForSeconds(time);

        // The click path and the timeout path finish the same way: destroy the item, tick the day,
        // restart the countdown and disable every day button until MyTimer enables the next.
        item.AddComponent<Button>().onClick.AddListener(delegate () {
            isclick = true;
            itemImage.DOFade(0, time);
            child.transform.DOLocalMove(endPos, time).OnComplete(delegate () {
                Destroy(item);
                Transform[] CurChildren = btn1_btn7[btnIndex].transform.Find("pos").GetComponentsInChildren<Transform>(true);
                foreach (Transform mark in CurChildren) {
                    if (mark.gameObject.name == "GouZi") {
                        mark.gameObject.SetActive(true);
                    }
                }

                int hour = DateTime.Now.Hour;
                int minute = DateTime.Now.Minute;
                int second = DateTime.Now.Second;
                curTime = hour * 60 * 60 + minute * 60 + second;//手机的当前时间的秒数
                remainTime = allTime - curTime;//剩余时间

                StartCoroutine(MyTimer());
                foreach (Button btn in btn1_btn7) {
                    btn.enabled = false;
                }

            });
        }
        );

        // Counted from when the item became clickable, so about 3.5 seconds after spawn.
        yield return new WaitForSeconds(3f);
        if (!isclick) {
            //打开奖励，结束打开
            itemImage.DOFade(0, time);
            child.transform.DOLocalMove(endPos, time).OnComplete(delegate () {
                Destroy(item);
                Transform[] CurChildren = btn1_btn7[btnIndex].transform.Find("pos").GetComponentsInChildren<Transform>(true);
                foreach (Transform mark in CurChildren) {
                    if (mark.gameObject.name == "GouZi") {
                        mark.gameObject.SetActive(true);
                    }
                }

                int hour = DateTime.Now.Hour;
                int minute = DateTime.Now.Minute;
                int second = DateTime.Now.Second;
                curTime = hour * 60 * 60 + minute * 60 + second;//手机的当前时间的秒数
                remainTime = allTime - curTime;//剩余时间

                StartCoroutine(MyTimer());
                foreach (Button btn in btn1_btn7) {
                    btn.enabled = false;
                }

            });
        }
    }

    /// <summary>
    /// Unlike the pause handlers, this has no busy flag; it slides Root back with InBack and then
    /// pops the scene.
    /// </summary>
    void Click_Close_Button() {

        GamePool.SpawnButtonAudio(this);

        ABG.DOFade(0, rootTime);
        this.Root.DOLocalMove(startPos, rootTime).SetEase(Ease.InBack, 1, 0f).OnComplete(delegate () {
            DDLoadLevel.PopScene(1);
        });
    }



    #endregion PuzzleFuction








}

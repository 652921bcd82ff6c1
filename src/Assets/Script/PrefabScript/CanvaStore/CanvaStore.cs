/*
 * Runs a store panel. On start it fades in the root Image, slides the BG panel into place and
 * wires the paid, rewarded-ad and UP-step buttons. It also fills prices from DDIap when product
 * info is loaded. Each click first moves the owl to a target chosen for that button. Only when
 * that tween completes does the purchase or ad start, and a success raises a GamePref counter and
 * shows a reward. The shared target field is set by SetTargetPosition just before each move, and
 * startPos and endPos from Awake are reused by the open, close and popup animations.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DG.Tweening;
using RENLAVO;

public class CanvaStore : MonoBehaviour
{
    //orange
    public Button X2Sub4_Button;
    /// <summary>
    /// Ad-reward buttons: if X2Sub1_Button is null, none of the three ad buttons is wired; if it is
    /// set, ClearSub1_Button and RefreshSub1_Button must be set too.
    /// </summary>
    public Button X2Sub1_Button;
    //blue
    public Button ClearSub3_Button;
    public Button ClearSub1_Button;
    //green
    public Button RefreshSub2_Button;
    public Button RefreshSub1_Button;

    /// <summary>
    /// A non-null UPStep_Button also marks the store2 layout: ItemAnimation then moves popups to
    /// the store2 layer, and Start writes the item04 price into its child Text.
    /// </summary>
    public Button UPStep_Button;

    //price 
    public Text X2Sub4_Price;
    public Text ClearSub3_Price;
    public Text RefreshSub2_Price;

    //particle
    public GameObject x2sub4;
    /// <summary>
    /// Reward popup prefabs for ItemAnimation; each needs an Image on its root and may have a
    /// PPoint child that slides in and out.
    /// </summary>
    public GameObject x2sub1;
    public GameObject clear3;
    public GameObject clear1;
    public GameObject refresh2;
    public GameObject refresh1;

    /// <summary>
    /// Spawned under the UP-step button by Click_UPstep_Button, which fades its Text component.
    /// </summary>
    public GameObject upstep3;

    public RectTransform BG;
    /// <summary>
    /// Image on this GameObject, faded in by Start and out by Click_Close_Button.
    /// </summary>
    private Image ABG_Root;

    public Button Close_Button;

    /// <summary>
    /// Set in Awake: BG slides in from here and back here on close, and a popup's PPoint child
    /// starts here.
    /// </summary>
    private Vector3 startPos;
    /// <summary>
    /// Where a popup's PPoint child moves when the popup is dismissed.
    /// </summary>
    private Vector3 endPos;

    /// <summary>
    /// Owl destinations for the store scene, indexed 0 to 5 by button name in SetTargetPosition;
    /// st2_targets holds indices 0 to 3 for store2.
    /// </summary>
    public Transform[] targets;
    public Transform[] st2_targets;

    public GameObject owl;
    /// <summary>
    /// Owl destination from the latest SetTargetPosition call; a button that matches no name leaves
    /// the earlier value in place.
    /// </summary>
    private Transform target;

    /// <summary>
    /// Duration of the popup fade and PPoint move, and the wait before a popup accepts clicks.
    /// </summary>
    private float time = 0.5f;
    /// <summary>
    /// Duration of the panel's open and close fade and slide.
    /// </summary>
    private float rootTime = 1.0f;

    void Awake()
    {
        startPos = DDPositionAt.getPositionAt(0.5f, 1.5f, true) + DDPositionAt.getCenter中心坐标(true);
        endPos = DDPositionAt.getPositionAt(0.5f, -0.5f, true);
    }

    // Use this for initialization
    void Start()
    {
        ABG_Root = transform.GetComponent<Image>();
        // A zero-duration fade sets alpha to 0 at once, so the next line fades in from
        // transparent.
        ABG_Root.DOFade(0, 0);
        ABG_Root.DOFade(1, rootTime);
        BG.localPosition = startPos;
        // OutBack overshoots the centre slightly before it settles.
        BG.DOLocalMove(Vector3.zero, rootTime).SetEase(Ease.OutBack);

        Close_Button.onClick.AddListener(Click_Close_Button);

        //orange
        X2Sub4_Button.onClick.AddListener(delegate ()
        {
            // Paid items pass the product id and the amount granted on success; for example,
            // item01 with 4 adds 4 to GamePref X2.
            Click_Button("item01", 4, x2sub4, X2Sub4_Button);
        });
        //blue
        ClearSub3_Button.onClick.AddListener(delegate ()
        {
            Click_Button("item02", 3, clear3, ClearSub3_Button);
        });
        //green
        RefreshSub2_Button.onClick.AddListener(delegate ()
        {
            Click_Button("item03", 2, refresh2, RefreshSub2_Button);
        });


        if (X2Sub1_Button != null)
        {
            X2Sub1_Button.onClick.AddListener(delegate ()
            {
                Click_Ads_Button("item01", x2sub1, X2Sub1_Button);
            });
            //blue
            ClearSub1_Button.onClick.AddListener(delegate ()
            {
                Click_Ads_Button("item02", clear1, ClearSub1_Button);
            });
            //green
            RefreshSub1_Button.onClick.AddListener(delegate ()
            {
                Click_Ads_Button("item03", refresh1, RefreshSub1_Button);
            });
        }



        if (UPStep_Button != null)
        {
            UPStep_Button.onClick.AddListener(delegate ()
            {
                Click_UPstep_Button("item04", 3, upstep3, UPStep_Button);
            });
        }




        //  property Has iapInfos != empty
        if (DDIap.sInstance.HasProductInfo())
        {
            // Without product info the price texts keep whatever the prefab shows.
            X2Sub4_Price.text = DDIap.sInstance.GetProductPrice("item01");
            ClearSub3_Price.text = DDIap.sInstance.GetProductPrice("item02");
            RefreshSub2_Price.text = DDIap.sInstance.GetProductPrice("item03");
            if (UPStep_Button != null)
            {
                UPStep_Button.GetComponentInChildren<Text>().text = DDIap.sInstance.GetProductPrice("item04");
            }

        }

    }

    private void SetTargetPosition(Button btn)
    {
        // The match depends on both the scene name and the button GameObject's name, so renaming
        // either one changes which target is picked.
        if (btn.gameObject.scene.name == "store")
        {
            if (btn.name == "X2+4_Button")
            {
                target = targets[0];
            }
            else if (btn.name == "X2+1_Button")
            {
                target = targets[1];
            }
            else if (btn.name == "Clear+3_Button")
            {
                target = targets[2];
            }
            else if (btn.name == "Clear+1_Button")
            {
                target = targets[3];
            }
            else if (btn.name == "Refresh+2_Button")
            {
                target = targets[4];
            }
            else if (btn.name == "Refresh+1_Button")
            {
                target = targets[5];
            }
        }
        else if (btn.gameObject.scene.name == "store2")
        {
            if (btn.name == "X2+4_Button")
            {
                target = st2_targets[0];
            }
            else if (btn.name == "Clear+3_Button")
            {
                target = st2_targets[1];
            }
            else if (btn.name == "Refresh+2_Button")
            {
                target = st2_targets[2];
            }
            else if (btn.name == "UPStep_Button")
            {
                target = st2_targets[3];
            }
        }

    }
    /// <summary>
    /// Grants a reward only after the owl tween completes and DDIap reports an empty error string;
    /// a non-empty error is logged and nothing is granted or shown.
    /// </summary>
    private void Click_Button(string itemStr, int itemNum, GameObject item, Button btn)
    {
        GamePool.SpawnButtonAudio(this);

        SetTargetPosition(btn);
        if (owl == null)
        {
            DDLog.Log("xxxxxxxxxxxxxx");
        }
        if (target == null)
        {
            DDLog.Log(target);
        }



        owl.transform.DOLocalMove(target.localPosition, 1f).OnComplete(() =>
        {
            DDIap.sInstance.Buy(itemStr, delegate (string aItemID, string errInfo)
            {
                if (!string.IsNullOrEmpty(errInfo))
                {
                    DDLog.LogError(errInfo);
                }
                else
                {
                    // An id other than item01 to item03 grants nothing, but the popup below is
                    // still shown.
                    if (itemStr == "item01")
                    {
                        GamePref.sInstance.X2 += itemNum;
                    }
                    else if (itemStr == "item02")
                    {
                        GamePref.sInstance.ClearOne += itemNum;
                    }
                    else if (itemStr == "item03")
                    {
                        GamePref.sInstance.RefreshOneGrid += itemNum;
                    }

                    StartCoroutine(ItemAnimation(item));

                }
            });
        });


    }

    /// <summary>
    /// Shows a reward popup at z -300 that fades in over time and then becomes clickable. A click,
    /// or 1.5 s more without one, fades it out and destroys it. With time at 0.5, the automatic
    /// fade starts 2.0 s after launch and the object is destroyed at 2.5 s.
    /// </summary>
    IEnumerator ItemAnimation(GameObject go)
    {
        GamePool.Spawn_Store_SignIn_Item_Music(this);
        GameObject ago = GameObject.Instantiate(go, transform);
        // Only the store2 layout, marked by UPStep_Button, moves the popup to the store2 layer.
        if (UPStep_Button != null)
        {
            DDLayerMask.SetGameObjectLayerForCreateGameObject(ago, GameLayerMaskType.store2);
        }

        ago.transform.localPosition = new Vector3(0, 0, -300f);
        Image agoImage = ago.GetComponent<Image>();
        agoImage.DOFade(0, 0);
        agoImage.DOFade(1, 0.5f);

        Transform child = ago.transform.Find("PPoint");
        if (child != null)
        {
            child.transform.localPosition = startPos;
            child.transform.DOLocalMove(Vector3.zero, time);
        }
        yield return new WaitForSeconds(time);

        bool isclick = false;

        // The Button is added only after the wait, so clicks during the fade-in reach nothing.
        ago.AddComponent<Button>().onClick.AddListener(() =>
        {
            // Set first so the timed branch below skips its own fade-out after a click.
            isclick = true;
            agoImage.DOFade(0, time).OnComplete(() =>
            {
                Destroy(ago);
            });
            if (child != null)
            {
                child.transform.DOLocalMove(endPos, time);
            }

        });

        float closeTime = 1.5f;
        yield return new WaitForSeconds(closeTime);
        if (!isclick)
        {
            agoImage.DOFade(0, time).OnComplete(() =>
            {
                Destroy(ago);
            });
            if (child != null)
            {
                child.transform.DOLocalMove(endPos, time);
            }

        }

    }



    /// <summary>
    /// Grants exactly one unit of the chosen item, and only when RewardAdShow reports success; a
    /// failed ad shows no popup.
    /// </summary>
    private void Click_Ads_Button(string itemStr, GameObject item, Button btn)
    {
        GamePool.SpawnButtonAudio(this);

        SetTargetPosition(btn);

        owl.transform.DOLocalMove(target.localPosition, 1f).OnComplete(() =>
        {

            DDAd.sInstance.RewardAdShow((aSuccess) =>
            {
                if (aSuccess == false)
                {
                    return;
                }

                if (itemStr == "item01")
                {
                    GamePref.sInstance.X2++;
                }
                else if (itemStr == "item02")
                {
                    GamePref.sInstance.ClearOne++;
                }
                else if (itemStr == "item03")
                {
                    GamePref.sInstance.RefreshOneGrid++;
                }

                StartCoroutine(ItemAnimation(item));

            });
        });





    }


    /// <summary>
    /// Reverses the open animation and pops the scene only once BG has moved back to startPos.
    /// </summary>
    private void Click_Close_Button()
    {
        GamePool.SpawnButtonAudio(this);

        ABG_Root.DOFade(0, rootTime);
        // InBack with overshoot 2 pulls BG back slightly before it leaves.
        BG.DOLocalMove(startPos, rootTime).SetEase(Ease.InBack, 2f, 0f).OnComplete(() =>
        {
            DDLoadLevel.PopScene(1);
        });
    }


    /// <summary>
    /// Same owl-then-purchase flow as Click_Button, but a success adds itemNum to UpStep. It then
    /// floats an upstep3 Text 100 units up from the button while fading it to 0.3 alpha over 1.5 s,
    /// and destroys it.
    /// </summary>
    private void Click_UPstep_Button(string itemStr, int itemNum, GameObject item, Button btn)
    {
        GamePool.SpawnButtonAudio(this);

        SetTargetPosition(btn);
        owl.transform.DOLocalMove(target.localPosition, 1f).OnComplete(() =>
        {
            DDIap.sInstance.Buy(itemStr, delegate (string aItemID, string errInfo)
            {
                if (!string.IsNullOrEmpty(errInfo))
                {
                    DDLog.LogError(errInfo);
                }
                else
                {
                    if (itemStr == "item04")
                    {
                        GamePref.sInstance.UpStep += itemNum;
                    }

                    GameObject go = GameObject.Instantiate(upstep3, btn.transform);
                    go.transform.localPosition = Vector3.zero;
                    go.transform.DOLocalMoveY(100f, 1.5f);
                    go.GetComponent<Text>().DOFade(0.3f, 1.5f).OnComplete(() =>
                    {
                        Destroy(go);
                    });

                }
            });
        });




    }

}

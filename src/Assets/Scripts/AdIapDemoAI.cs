/*
 * Demo behaviour whose public methods are hooked to UI buttons to try out the ad, in-app purchase,
 * download, hourglass, scene loading and banner helpers. Each ad method first asks WhickToggle
 * which named scene toggle is on, and it acts only when the TAll toggle wins; choosing a single
 * network does nothing beyond logging. OnIapInit has to run before purchases or product info make
 * sense: it registers the four product identifiers, sets the app number and then calls Init.
 * Results are never returned; they are reported through DDLog or message boxes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using RENLAVO;
using UnityEngine.UI;

// DDMsg,DDVideoProgress,DDLog,DDHourGlass
// DDIAP Backup ,
// DDAd:admob,unity,vungle
// DDUI: DDContainer,DDContainerDrag, DDButtonContainer ,
// DDPersistentData,DDPreferences,DDNSUserDefaultsLevelData,
// DDWWW,DDLoadLevel,

//DDSingleton, DDRealTimeDelayCall,DDAsync,
//DDDebugOrFree,
//DDAssetBundle: DDResourcesDD,
//DDNotifications,
//DDDelay,
//DDExtractJson,DDJson, DDBag,DDGs
//DDGetDevice, DDDontDestroy, DDUnusedComponent,

public class AdIapDemoAI : MonoBehaviour
{
    //Toggle类型
    public enum ToggleType
    {
        /// <summary>
        /// Every member name except TUnknown must match a GameObject in the scene that carries a
        /// Toggle, because WhickToggle finds them by ToString().
        /// </summary>
        TAll, //所有广告
        TAdmob, //Admb
        TUnity, //Unity
        TVungle,
        TAppLovin,
        /// <summary>
        /// Returned by WhickToggle when none of the other five toggles is on; it is never looked up
        /// in the scene.
        /// </summary>
        TUnknown
    }

    /// <summary>
    /// Makes OnIapInit run its registration and Init at most once for this component instance.
    /// </summary>
    bool mIsInited = false;

    /// <summary>
    /// These identifiers are registered in OnIapInit and then used by the buy and info methods, so
    /// renaming one changes which product is registered, queried and bought.
    /// </summary>
    public const string ITEM_IC = "item_consumable";
    public const string ITEM_INC = "item_nonconsumable";
    public const string ITEM_SUBW = "item_subscription_auto";
    public const string ITEM_SUBM = "item_subscription_auto_m";

    // Use this for initialization
    void Start()
    {
    }

    //Reward 查询准备
    //查询是否准备好
    public void RewardAdOnIsReady()
    {
        // Only the TAll choice is handled here; a single network choice is logged inside
        // WhickToggle but nothing is queried.
        ToggleType type = WhickToggle();
        if (type == ToggleType.TAll)
        {
            DDLog.Log(DDAd.sInstance.RewardAdIsReady());
        }
    }

    //Reward 查询展开
    //查询是否播放中
    public void RewardAdOnIsShowing()
    {
        ToggleType type = WhickToggle();
        if (type == ToggleType.TAll)
        {
            DDLog.Log(typeof(DDAd).ToString() + DDAd.sInstance.RewardAdIsShowing());
        }
    }

    /// <summary>
    /// 播放Reward广告，结果用消息框显示
    /// </summary>
    public void RewardAdOnShow()
    {
        ToggleType type = WhickToggle();
        if (type == ToggleType.TAll)
        {
            // DDAd passes the bool; true opens the "reward received" box and false opens the "no
            // reward" box.
            DDAd.sInstance.RewardAdShow( (bool aSucces) => { if(aSucces) { DDMsg.msgBox("DDAd.sInstance.RewardAdShow 有   收到奖励"); } else { DDMsg.msgBox("DDAd.sInstance.RewardAdShow 没有   奖励"); } } );
        }
        //test
        DDDelay.DelayCall(1, () => { RewardAdOnIsShowing(); });
    }

    //Page 查询准备
    //查询是否准备好
    public void PageAdOnIsReady()
    {
        ToggleType type = WhickToggle();
        if (type == ToggleType.TAll)
        {
            DDLog.Log(DDAd.sInstance.PageAdIsReady());
        }
    }

    //Page 查询展开
    //查询是否播放中
    public void PageAdOnIsShowing()
    {
        ToggleType type = WhickToggle();
        if (type == ToggleType.TAll)
        {
            DDLog.Log(typeof(DDAd).ToString() + DDAd.sInstance.PageAdIsShowing());
        }
    }

    /// <summary>
    /// 播放Page广告，结果用消息框显示
    /// </summary>
    public void PageAdOnShow()
    {
        ToggleType type = WhickToggle();
        if (type == ToggleType.TAll)
        {
            // For the page ad, the bool reports whether the ad was clicked, and the message box
            // says so.
            DDAd.sInstance.PageAdShow((bool aSucces) => { if(aSucces) { DDMsg.msgBox("DDAd.sInstance.PageAdShow 有  点击"); } else { DDMsg.msgBox("DDAd.sInstance.PageAdShow 没有 点击"); } } );
        }
        //test
        DDDelay.DelayCall(1, () => { PageAdOnIsShowing(); });
    }

    //转到home
    public void OnMoreApps()
    {
        DDMoreApps.Open();
    }

    ////IAP

    /// <summary>
    /// 初始化 IAP
    /// </summary>
    public void OnIapInit()
    {
        DDLog.LogMethod();
        if (mIsInited)
            return;
        // The flag is set before registration and Init, so a failure in either is not retried by a
        // second tap.
        mIsInited = true;

        //注册内购道具identifier
        DDIap.sInstance.RegComsumable可消耗(ITEM_IC);
        DDIap.sInstance.RegNonComsumable不可消耗(ITEM_INC);
        DDIap.sInstance.RegSubscription订阅(ITEM_SUBW);
        DDIap.sInstance.RegSubscription订阅(ITEM_SUBM);

        //Initializes the IAP
        DDIap.sInstance.pGlobalAppNum = 7777; //bundle id ends with .g7777
        DDIap.sInstance.Init();
    }

    /// <summary>
    /// 显示付费点信息
    /// </summary>
    public void OnShowProductInfo()
    {
        // Every call opens its own message box, so this shows eight in all: name then price for
        // each of the four products.
        DDMsg.msgBox(DDIap.sInstance.GetProductName(ITEM_IC));
        DDMsg.msgBox(DDIap.sInstance.GetProductPrice(ITEM_IC));

        DDMsg.msgBox(DDIap.sInstance.GetProductName(ITEM_INC));
        DDMsg.msgBox(DDIap.sInstance.GetProductPrice(ITEM_INC));

        DDMsg.msgBox(DDIap.sInstance.GetProductName(ITEM_SUBW));
        DDMsg.msgBox(DDIap.sInstance.GetProductPrice(ITEM_SUBW));

        DDMsg.msgBox(DDIap.sInstance.GetProductName(ITEM_SUBM));
        DDMsg.msgBox(DDIap.sInstance.GetProductPrice(ITEM_SUBM));
    }

    /// <summary>
    /// 购买点击，消耗款可消耗
    /// </summary>
    public void OnIapBuy1111()
    {
        // The callback counts a null or empty errInfo as success; any other text is treated as
        // failure and shown.
        DDIap.sInstance.Buy(ITEM_IC, (string aItemID, string errInfo) =>
        {
            if (string.IsNullOrEmpty(errInfo))
            {
                DDMsg.msgBox("购买" + aItemID + "成功");
            }
            else
            {
                // Unlike the other buy handlers, errInfo is passed to msgBox as a second argument
                // here instead of being appended to the text.
                DDMsg.msgBox("购买" + aItemID + "失败", errInfo);
            }
        });

    }

    /// <summary>
    /// 购买点击，非消耗款购买
    /// </summary>
    public void OnIapBuy2222()
    {
        DDIap.sInstance.Buy(ITEM_INC, (string aItemID, string errInfo) =>
        {
            if (string.IsNullOrEmpty(errInfo))
            {
                DDMsg.msgBox("购买" + aItemID + "成功");
            }
            else
            {
                DDMsg.msgBox("购买" + aItemID + "失败" + errInfo);
            }
        });
    }

    /// <summary>
    /// 购买点击, W 订阅款购买
    /// </summary>
    public void OnIapBuy3333W()
    {
        DDIap.sInstance.Buy(ITEM_SUBW, (string aItemID, string errInfo) =>
        {
            if (string.IsNullOrEmpty(errInfo))
            {
                DDMsg.msgBox("购买" + aItemID + "成功");
            }
            else
            {
                DDMsg.msgBox("购买" + aItemID + "失败" + errInfo);
            }
        });
    }

    //购买点击 M 
    public void OnIapBuy3333M()
    {
        DDIap.sInstance.Buy(ITEM_SUBM, (string aItemID, string errInfo) =>
        {
            if (string.IsNullOrEmpty(errInfo))
            {
                DDMsg.msgBox("购买" + aItemID + "成功");
            }
            else
            {
                DDMsg.msgBox("购买" + aItemID + "失败" + errInfo);
            }
        });
    }

    /// <summary>
    /// Button:Restore
    /// 恢复已经购买的ITEM列表
    /// </summary>
    public void OnRestore()
    {
        DDLog.LogMethod();
        // The callback receives one item identifier per call, so a single restore can open several
        // message boxes.
        DDIap.sInstance.RestoreImmediately((string item) =>
        {
            DDMsg.msgBox("恢复已经购买的", item);
        });
    }

    /// <summary>
    /// Button:CheckBought
    /// 尝试获取已购买的item列表
    /// 批处理, 预先设定回调函数，以免发生遗漏。
    /// </summary>
    public void OnCheckBought()
    {
        DDLog.LogMethod();
        // Registers a callback for later delivery instead of querying now; when it runs, it logs
        // the size of the set and then each identifier.
        DDIap.sInstance.RegFindBoughtDelay((HashSet<string> aItems) =>
        {
            DDLog.Log("几个已经购买的", aItems.Count);
            foreach (string item in aItems)
            {
                DDLog.Log("已经购买的item", item);
            }
        });
    }

    public void OnShowHourGlass()
    {
        DDHourGlass.ShowHourGlass();
        // The coroutine is started by name, so this string has to keep matching the
        // OnHideHourGlass method.
        StartCoroutine("OnHideHourGlass");
    }

    public IEnumerator OnHideHourGlass()
    {
        // This is scaled game time, so a changed Time.timeScale stretches or shortens the five
        // seconds before the hourglass hides.
        yield return new WaitForSeconds(5);
        DDHourGlass.HideHourGlass();
    }

    public void Test()
    {
        // Logs the depth of the current call stack and then the file name and column of each
        // frame; those fields are only filled when debug symbols are available.
        StackTrace tracing = new StackTrace();
        DDLog.Log(tracing.FrameCount);

        foreach (var item in tracing.GetFrames())
        {
            DDLog.Log(item.GetFileName() + "," + item.GetFileColumnNumber());
        }
    }

    public void OnStartWWW()
    {
        string url = "https://www.welvetia.example/ddad/ad_ini_ios.php";
        Debug.Log("开始下载" + url);
        DDWWW.StartWWW(url, (WWW www, object aUserData) => {

            if (string.IsNullOrEmpty(www.error))
            {
                DDLog.Log("下载" + url + "成功。收到内容");
                DDLog.Log(www.text);
            }
            else
            {
                DDLog.Log("下载" + url + "失败。失败消息" + www.error);
            }

        });

    }

    public void OnGotoMainScene()
    {
        DDLoadLevel.LoadRoot("main");
    }

    public void OnShowBannerTop()
    {
        // BannerAdShow gets false from the top button and true from the bottom button.
        DDAd.sInstance.BannerAdShow(false);
    }
    public void OnShowBannerBottom()
    {
        DDAd.sInstance.BannerAdShow(true);
    }

    public void OnDestroyBanner()
    {
        DDAd.sInstance.BannerAdDestroy();
    }

    public void Update()
    {

    }

    public ToggleType WhickToggle()
    {
        // The toggles are checked in this order and the first one that is on wins, so TAll takes
        // precedence when several are on. Each name must resolve to an active GameObject with a
        // Toggle, because the result of Find is used directly.
        ToggleType[] types = new ToggleType[] { ToggleType.TAll, ToggleType.TAdmob, ToggleType.TUnity, ToggleType.TVungle, ToggleType.TAppLovin };
        foreach (ToggleType item in types)
        {
            if (GameObject.Find(item.ToString()).GetComponent<Toggle>().isOn)
            {
                DDLog.Log("WhickToggle=" + item);
                return item;
            }
        }
        DDLog.Log("WhickToggle=null");
        return ToggleType.TUnknown;
    }

    public void OnBuyNoADSuccess()
    {
        // Passes true to DDAd to record a no-ads purchase; the demo button calls this directly,
        // without any IAP purchase.
        DDAd.sInstance.SetBuyNoADSuccess(true);
    }
}

/*
 * Performs one-time app setup. It registers four consumable purchase items and the app number with
 * DDIap and initializes it, fills DDGlobalData with the publisher type, store link and ad unit
 * keys, touches DDAd.sInstance and creates My_Global.
 */
using UnityEngine;
using RENLAVO;

public class GameGlobalInit
{
	private static bool sIsInited = false;

	public static void Init ()
	{
		if (sIsInited) {
			return;
		}
		// The flag is set before any work, so a repeat or nested call returns at once, and if a
		// later step throws, later calls do not retry.
		sIsInited = true;

		///添加配置
		DDIap.sInstance.RegComsumable可消耗("item01");
		DDIap.sInstance.RegComsumable可消耗("item02");
		DDIap.sInstance.RegComsumable可消耗("item03");
		DDIap.sInstance.RegComsumable可消耗("item04");
        DDIap.sInstance.pGlobalAppNum = 1002;
		DDIap.sInstance.Init ();

		DDGlobalData.PUBLISHER_TYPE = DDGlobalData.enumPUBLISHER_TYPE.GT7;
        DDGlobalData.APPSTORE_URL = "https://itunes.apple.com/us/app/YOUR_APP_NAME/idYOUR_APP_ID?l=zh&ls=1&mt=8";
        
        DDGlobalData.ANDROID_ADMOB_APPID = "YOUR_ANDROID_ADMOB_APP_ID";
        DDGlobalData.ANDROID_ADMOB_BANNER = "YOUR_ANDROID_ADMOB_BANNER_ID";
        DDGlobalData.ANDROID_ADMOB_PAGE = "YOUR_ANDROID_ADMOB_INTERSTITIAL_ID";
        DDGlobalData.ANDROID_ADMOB_REWARD_VIDEO = "YOUR_ANDROID_ADMOB_REWARD_VIDEO_ID";

        DDGlobalData.IOS_ADMOB_APPID = "YOUR_IOS_ADMOB_APP_ID";
        DDGlobalData.IOS_ADMOB_BANNER = "YOUR_IOS_ADMOB_BANNER_ID";
        DDGlobalData.IOS_ADMOB_PAGE = "YOUR_IOS_ADMOB_INTERSTITIAL_ID";
        DDGlobalData.IOS_ADMOB_REWARD_VIDEO = "YOUR_IOS_ADMOB_REWARD_VIDEO_ID";

        DDGlobalData.ANDROID_FACEBOOK_BANNER_KEY = "xxxxxxxxxx";
        DDGlobalData.ANDROID_FACEBOOK_PAGE_KEY = "YOUR_ANDROID_FACEBOOK_PLACEMENT_ID";
        DDGlobalData.ANDROID_FACEBOOK_VIDEO_KEY = "xxxxxxxxxx";

        DDGlobalData.IOS_FACEBOOK_BANNER_KEY = "xxxxxxxxxx";
        DDGlobalData.IOS_FACEBOOK_PAGE_KEY = "YOUR_IOS_FACEBOOK_PLACEMENT_ID";
        DDGlobalData.IOS_FACEBOOK_VIDEO_KEY = "xxxxxxxxxx";

		DDAd ddAd = DDAd.sInstance;
        My_Global.CreateMyGlobal();
    }
}

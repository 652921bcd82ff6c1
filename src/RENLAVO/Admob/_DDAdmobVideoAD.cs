/*
 * Drives the SDK's shared rewarded-video object through a lazily created singleton. The
 * constructor configures the SDK, subscribes to the video's events once and starts the first load.
 * A failed load is retried after a delay of 60, and each close reports the result and starts the
 * next load after 0.1. RewardAdShow stores the caller's callback in mBonusAction, where the close
 * handler picks it up together with the reward flag.
 */
namespace RENLAVO
{
using GoogleMobileAds.Api;
using System;

public class _DDAdmobVideoAD : IDDAdReward
    {
        private static _DDAdmobVideoAD s_DDAdmobVideoAD = null;

        private _DDAdmobVideoAD()
        {
            _DDAdmobConfigAd.Configure();

            RewardBasedVideoAd.Instance.OnAdLoaded += (sender, args) =>
            {
                mIsReady = true;
            };
            // A failure leaves mIsReady false, so the delayed CreateRewardBasedVideoAd call goes
            // on to request again.
            RewardBasedVideoAd.Instance.OnAdFailedToLoad += (sender, args) =>
            {
                DDMTDelayCallManager.sInstance.MTDelayCall(60, () =>
                {
                    CreateRewardBasedVideoAd();
                });
            };
            RewardBasedVideoAd.Instance.OnAdLeavingApplication += (sender, args) =>
            {
                DDInterface.sInstance.log.LogEvent("admob RewardBasedVideoAd.OnAdLeavingApplication()");
            };
            RewardBasedVideoAd.Instance.OnAdRewarded += (sender, reward) =>
            {
                // Set only when the SDK grants the reward; the close handler hands it to the
                // callback and clears it.
                mNeedBonus = true;

            };
            RewardBasedVideoAd.Instance.OnAdClosed += (sender, args) =>
            {
                if (mBonusAction != null)
                {
                    // Both fields are copied into locals because they are reset just below, before
                    // the delayed call runs.
                    var tempBonusAction = mBonusAction;
                    var tempNeedBonus = mNeedBonus;
                    DDMTDelayCallManager.sInstance.MTDelayCall(0.1f, () =>
                    {
                        tempBonusAction(tempNeedBonus);
                    });
                }
                mNeedBonus = false;
                mBonusAction = null;

                mIsReady = false;
                mIsShowing = false;
                DDMTDelayCallManager.sInstance.MTDelayCall(0.1f, () =>
                {
                    CreateRewardBasedVideoAd();
                });
            };
            CreateRewardBasedVideoAd();
        }
        private void CreateRewardBasedVideoAd()
        {
            // No new request while a video is loaded and not yet shown.
            if (mIsReady)
            {
                return;
            }
            var video = RewardBasedVideoAd.Instance;
            AdRequest request = new AdRequest.Builder()
                .AddTestDevice("D275A7D896EB27899C6362F7D996050F").Build();
            video.LoadAd(request, DDGlobalData.ANDROID_ADMOB_REWARD_VIDEO);
        }
        public static _DDAdmobVideoAD sInstance
        {
            get
            {
                if (s_DDAdmobVideoAD == null)
                {
                    s_DDAdmobVideoAD = new _DDAdmobVideoAD();
                }

                return s_DDAdmobVideoAD;
            }
        }
        #region IDDAdReward
        public bool RewardAdIsReady()
        {
            return mIsReady;
        }
        public bool RewardAdIsShowing()
        {
            return mIsShowing;
        }
        public void RewardAdShow(Action<bool> aBonusAction = null)
        {
            // Both refusals call back with false synchronously instead of waiting for a close
            // event.
            if (!mIsReady)
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                return;
            }
            if (mIsShowing)
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                return;
            }

            // Stored for the close handler, which passes the reward flag, so the caller learns
            // whether the reward was granted.
            mBonusAction = (aSuccess) =>
                {
                    if (aBonusAction != null)
                    {
                        aBonusAction(aSuccess);
                    }
                };
            mIsShowing = true;
            DDAd.sInstance.SkipNextBGSelfAd();
            DDInterface.sInstance.log.LogEvent("Admob Video Shown");
            RewardBasedVideoAd.Instance.Show();
        }
        #endregion IDDAdReward

        private bool mIsReady = false;
        private bool mIsShowing = false;
        private System.Action<bool> mBonusAction;
        private bool mNeedBonus;
    }
}

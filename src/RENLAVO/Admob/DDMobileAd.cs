/*
 * Puts several interstitial ("page") and rewarded-video ad providers behind one facade. Init fills
 * dictionaries of providers keyed by AdType. The readiness checks pick a provider on demand, by
 * weighted random choice among the ready ones, and cache it in mCurrentPageAd, mCurrentVideoAd or
 * mLastSelfAd. The Show methods then show that cached provider and clear it in the completion
 * callback. Showing pauses the game through Time.timeScale, and mLastShowAdTime spaces page ads
 * apart. The weights in mAdPercents can be replaced from an ini fetched when the app resumes.
 */
namespace RENLAVO
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using UnityEngine;

	public class DDMobileAd : IDDAD, IDDAdBanner, IDDAdReward, IDDAdPage
	{
		#region 百分比

		/// <summary>
		/// Relative weights used by ChooseByRandom. They all start equal at 10000, so each ready
		/// provider has the same chance until an ini overrides the weights.
		/// </summary>
		Dictionary<AdType, int> mAdPercents = new Dictionary<AdType, int>() {
			{ AdType.AdmobPage, 10000 },
			{ AdType.AdmobVideo, 10000 },

			{ AdType.UnityPage, 10000 },
			{ AdType.UnityVideo, 10000 },

			{ AdType.FacebookPage, 10000 },
			{ AdType.FacebookVideo, 10000 },
		};

		public void UpdateAdPercentWithIni(DDIni ini)
		{
			// Reads the ini int keyed by the enum name and defaults to the current weight. Values
			// of zero or below are ignored, so the ini cannot switch a provider off. Example:
			// AdmobVideo=5000 against 10000 for UnityVideo gives AdmobVideo one third of the picks
			// when both are ready.
			Action<AdType> updatePercent = (type) => {
				int percent = ini.GetInt(type.ToString(), mAdPercents[type]);
				if (percent != mAdPercents[type])
					DDLog.Log("发现百分比控制", type, percent);

				if (percent > 0)
					mAdPercents[type] = percent;
			};

			updatePercent(AdType.AdmobPage);
			updatePercent(AdType.AdmobVideo);

			updatePercent(AdType.UnityPage);
			updatePercent(AdType.UnityVideo);

			updatePercent(AdType.FacebookPage);
			updatePercent(AdType.FacebookVideo);
		}
		#endregion

		#region Banner

		#region IDDAdBanner
		/// <summary>
		/// Does nothing before Init or when no banner provider is set.
		/// </summary>
		public void BannerAdShow(bool aBottom = true)
		{
			DDLog.LogMethod();
			if (!mIsInited)
				return;
			if (mAdBanner == null)
				return;
			mAdBanner.BannerAdShow(aBottom);
		}

		public void BannerAdDestroy()
		{
			DDLog.LogMethod();
			if (!mIsInited)
				return;
			if (mAdBanner == null)
				return;
			mAdBanner.BannerAdDestroy();
		}
		#endregion
		#endregion

		public Dictionary<AdType, IDDAdPage> mPageAds = new Dictionary<AdType, IDDAdPage>();
		public Dictionary<AdType, IDDAdReward> mRewardAds = new Dictionary<AdType, IDDAdReward>();

		public IDDAdBanner mAdBanner = null;

		/// <summary>
		/// Returns true when a video provider is cached or newly chosen. In quick reward mode only
		/// every third call goes on to choose: the counter goes 1 and 2 (return false), then 3
		/// resets it to 0 and the call continues. Outside quick mode every call resets the counter.
		/// </summary>
		bool __PickAdVideo()
		{
			if (!mIsInited)
				return false;
			if (mCurrentVideoAd != null)
				return true;
			if (DDAd.sInstance.IsQuickRewardMode())
			{
				++mQuickModeNum;
				DDLog.Log(mQuickModeNum);
				if (mQuickModeNum < 3)
					return false;
				mQuickModeNum = 0;
			}
			else
			{
				mQuickModeNum = 0;
				DDLog.Log(mQuickModeNum);
			}

			var rndArr = new List<AdType>(){
				AdType.AdmobVideo,
				AdType.UnityVideo,
				AdType.FacebookVideo,
			};

			// Keeps only providers that are registered and ready. The i-- after each RemoveAt
			// makes sure the element shifted into the freed slot is still checked.
			for (int i = 0; i < rndArr.Count; i++)
			{
				var type = rndArr[i];
				IDDAdReward ad = null;
				if (mRewardAds.TryGetValue(type, out ad))
				{
					if (!ad.RewardAdIsReady())
					{
						rndArr.RemoveAt(i);
						--i;
					}
				}
				else
				{
					rndArr.RemoveAt(i);
					--i;
				}
			}

			if (rndArr.Count == 0)
				return false;

			var percentDic = new Dictionary<AdType, int>();
			foreach (var item in rndArr)
				percentDic[item] = mAdPercents[item];
			var adType = ChooseByRandom(percentDic);

			// adType comes from the filtered list, so this lookup finds it and stores the provider
			// straight into the cache field.
			mRewardAds.TryGetValue(adType, out mCurrentVideoAd);
			return true;
		}

		/// <summary>
		/// Weighted pick: randomV is drawn by DDAdRandom.Range(0, sum), then each weight is
		/// subtracted in key order until randomV falls below one. Example: A=10000, B=30000 gives a
		/// sum of 40000; randomV 25000 is not below 10000, becomes 15000, which is below 30000, so
		/// the result is B.
		/// </summary>
		public static T ChooseByRandom<T>(Dictionary<T, int> aPercents)
		{
			var percentSum = 0;
			var keys = aPercents.Keys.ToList();
			foreach (var key in keys)
			{
				percentSum += aPercents[key];
			}

			int randomV = DDAdRandom.Range(0, percentSum);

			foreach (var key in keys)
			{
				if (randomV < aPercents[key])
				{
					return key;
				}
				else
				{
					randomV -= aPercents[key];
				}
			}

			// Used if the loop ends without a match. It needs at least one key, and both callers
			// return before calling when their list is empty.
			return keys[keys.Count - 1];
		}

		/// <summary>
		/// Uses the same filtering and weighting as __PickAdVideo, but for page providers and
		/// without quick-mode counting.
		/// </summary>
		bool __PickAdPage()
		{
			if (!mIsInited)
				return false;
			if (mCurrentPageAd != null)
				return true;
			var rndArr = new List<AdType>(){
				AdType.AdmobPage,
				AdType.UnityPage,
				AdType.FacebookPage,
			};

			for (int i = 0; i < rndArr.Count; i++)
			{
				AdType type = rndArr[i];
				IDDAdPage ad = null;
				if (mPageAds.TryGetValue(type, out ad))
				{
					if (!ad.PageAdIsReady())
					{
						rndArr.RemoveAt(i);
						--i;
					}
				}
				else
				{
					rndArr.RemoveAt(i);
					--i;
				}
			}

			if (rndArr.Count == 0)
				return false;

			var percentDic = new Dictionary<AdType, int>();
			foreach (var item in rndArr)
				percentDic[item] = mAdPercents[item];
			var adType = ChooseByRandom(percentDic);

			mPageAds.TryGetValue(adType, out mCurrentPageAd);
			return true;
		}

		/// <summary>
		/// Keeps an existing cached self ad. Otherwise it caches mSelfAd only when that ad reports
		/// its reward ad as ready.
		/// </summary>
		bool __PickLastSelfAd()
		{
			if (mLastSelfAd != null)
				return true;
			if (mSelfAd != null && mSelfAd.RewardAdIsReady())
			{
				mLastSelfAd = mSelfAd;
				return true;
			}
			return false;
		}

		public static void DebugLog(string msg = "")
		{
		}
		#region IDDAdPage

		/// <summary>
		/// 检查插屏是否已经准备好，在与是否IsAdDebug无关
		/// </summary>
		/// <returns><c>true</c> if this instance page ad is ready; otherwise, <c>false</c>.</returns>
		public bool PageAdIsReady()  
		{
			// Tries these in order: a cached page ad, a cached self ad, then a percent roll (1–100
			// against SelfAdPercent) that tries the self ad first, then a third-party page ad, and
			// finally the self ad as a fallback. Example: with SelfAdPercent 20, rolls 1–20 try
			// the self ad before the networks.
			DDLog.LogMethod();
			if (!mIsInited)
			{
				DebugLog();
				return false;
			}
			// Reports not ready while anything is showing, so no new provider is picked in the
			// middle of a show.
			if (PageAdIsShowing() || RewardAdIsShowing())
			{
				DebugLog();
				return false;
			}
			if (mCurrentPageAd != null)
			{
				DebugLog();
				return mCurrentPageAd.PageAdIsReady();
			}
			if (mLastSelfAd != null)
			{
				DebugLog();
				return mLastSelfAd.PageAdIsReady();
			}

			// 先选择自己的广告
			if (DDAdRandom.Range(1, 101) <= DDMobileSelfAd.sInstance.SelfAdPercent)
			{
				__PickLastSelfAd();
				if (mLastSelfAd != null)
				{
					DebugLog();
					return mLastSelfAd.PageAdIsReady();
				}
			}

			// Reached when the roll failed or no self ad was ready.
			__PickAdPage();
			if (mCurrentPageAd != null)
			{
				DebugLog();
				return mCurrentPageAd.PageAdIsReady();
			}

			__PickLastSelfAd();
			if (mLastSelfAd != null)
			{
				DebugLog();
				return mLastSelfAd.PageAdIsReady();
			}
			// 剩下的都是video ad 就不拿来充当page ad了
			return false;
		}

		/// <summary>
		/// 检查奖励广告是否已经准备好，与测试无关
		/// </summary>
		/// <returns><c>true</c> if this instance reward ad is ready; otherwise, <c>false</c>.</returns>
		public bool RewardAdIsReady()
		{
			// Priority order: the first self ad, then the cached video, cached page and cached
			// self ad, then the quick-mode gate, and only then fresh picks of video, page and self
			// ad. Page providers therefore act as a reward fallback.
			DDLog.Log("test RewardAdIsReady");
			DDLog.LogMethod();
			if (!mIsInited)
			{
				DebugLog();
				return false;
			}
			DDLog.Log("PageAdIsShowing()", PageAdIsShowing());
			DDLog.Log("RewardAdIsShowing()", RewardAdIsShowing());
			if (PageAdIsShowing() || RewardAdIsShowing())
			{
				DebugLog();
				return false;
			}

			DDLog.Log("mFirstSelfAd != null", mFirstSelfAd != null);
			if (mFirstSelfAd != null)
			{
				DDLog.Log("mFirstSelfAd.FirstIsAdReady()", mFirstSelfAd.FirstIsAdReady永远失败());
				if (mFirstSelfAd.FirstIsAdReady永远失败())
				{
					DebugLog();
					return mFirstSelfAd.FirstIsAdReady永远失败();
				}
			}

			DDLog.Log("mCurrentVideoAd != null", mCurrentVideoAd != null);
			if (mCurrentVideoAd != null)
			{
				DebugLog();
				DDLog.Log("mCurrentVideoAd.RewardAdIsReady()", mCurrentVideoAd.RewardAdIsReady());
				return mCurrentVideoAd.RewardAdIsReady();
			}

			DDLog.Log("mCurrentPageAd != null", mCurrentPageAd != null);
			if (mCurrentPageAd != null)
			{
				DebugLog();
				DDLog.Log("mCurrentPageAd.PageAdIsReady()", mCurrentPageAd.PageAdIsReady());
				DDLog.Log("mCurrentPageAd.GetType()", mCurrentPageAd.GetType());
				return mCurrentPageAd.PageAdIsReady(); 
			}

			DDLog.Log("mLastSelfAd != null", mLastSelfAd != null);
			if (mLastSelfAd != null)
			{
				DebugLog();
				DDLog.Log("mLastSelfAd.RewardAdIsReady()", mLastSelfAd.RewardAdIsReady());
				return mLastSelfAd.RewardAdIsReady();
			} 

			// Quick-mode gate. Within 30 seconds of the last completed ad, calls alternate between
			// refused and allowed. A false flag is set to true and the call is refused; the next
			// call sees true, clears it and passes. Example: last ad at t=100; a call at t=110 is
			// refused and a call at t=112 passes. After 30 seconds every call passes.
			if (DDAd.sInstance.IsQuickRewardMode())
			{
				float diff_time = Time.realtimeSinceStartup - mLastShowAdTime;
				if (diff_time > 30 || mIsNextShowForRewardAd)
				{
					mIsNextShowForRewardAd = false;
				}
				else
				{
					mIsNextShowForRewardAd = true;
					return false;
				}
			}
			// The log argument runs __PickAdVideo, so the pick happens here even though its result
			// is only logged.
			DDLog.Log("__PickAdVideo();", __PickAdVideo());
			DDLog.Log("mCurrentVideoAd != null", mCurrentVideoAd != null);
			if (mCurrentVideoAd != null)
			{
				DebugLog();
				DDLog.Log("mCurrentVideoAd.RewardAdIsReady()", mCurrentVideoAd.RewardAdIsReady());
				return mCurrentVideoAd.RewardAdIsReady();
			}

			// Evaluating the argument already runs __PickAdPage. The next call returns at once if
			// a page ad was cached, or tries again if not.
			DDLog.Log("__PickAdPage()", __PickAdPage());
			__PickAdPage();
			DDLog.Log("mCurrentPageAd != null", mCurrentPageAd != null);
			if (mCurrentPageAd != null)
			{
				DebugLog();
				DDLog.Log("mCurrentPageAd.PageAdIsReady()", mCurrentPageAd.PageAdIsReady());
				return mCurrentPageAd.PageAdIsReady();
			}

			DDLog.Log("__PickLastSelfAd()", __PickLastSelfAd());
			__PickLastSelfAd();
			DDLog.Log("mLastSelfAd != null", mLastSelfAd != null);
			if (mLastSelfAd != null)
			{
				DebugLog();
				DDLog.Log("mLastSelfAd.RewardAdIsReady()", mLastSelfAd.RewardAdIsReady());
				return mLastSelfAd.RewardAdIsReady();
			}
			DDLog.Log("return false");
			return false;
		}

		/// <summary>
		/// 检查插屏是否正在展示
		/// </summary>
		/// <returns><c>true</c> if this instance page ad is showing; otherwise, <c>false</c>.</returns>
		public bool PageAdIsShowing()
		{
			// Delegates to RewardAdIsShowing, so page and reward showing states are always the
			// same answer.
			DDLog.LogMethod();
			DebugLog();
			return RewardAdIsShowing();
		}

		/// <summary>
		/// 检查奖励广告是否正在展示
		/// </summary>
		/// <returns><c>true</c> if this instance bonus ad is showing; otherwise, <c>false</c>.</returns>
		public bool RewardAdIsShowing()
		{
			DDLog.LogMethod();
			DebugLog();
			// Looks only at the first non-null cached provider, in this order: first self ad,
			// video, last self ad, page. The self ad's page state is asked only when nothing is
			// cached.
			if (!mIsInited)
				return false;
			DebugLog();
			if (mFirstSelfAd != null)
				return mFirstSelfAd.RewardAdIsShowing();
			DebugLog();
			if (mCurrentVideoAd != null)
				return mCurrentVideoAd.RewardAdIsShowing();
			DebugLog();
			if (mLastSelfAd != null)
				return mLastSelfAd.RewardAdIsShowing();
			DebugLog();
			if (mCurrentPageAd != null)
				return mCurrentPageAd.PageAdIsShowing();
			DebugLog();
			if (mSelfAd != null && mSelfAd.PageAdIsShowing())
				return true;
			DebugLog();
			return false;
		}

		/// <summary>
		/// 获取是否需要给评分机会
		/// </summary>
		/// <returns><c>true</c> if this <see cref="DD.DDMobileAd"/> is need rate; otherwise, <c>false</c>.</returns>
		bool __IsNeedRate()
		{
			// Returns true at most once per session, and only when the first recorded check is at
			// least a day old and no rate has been saved for the current Application.version.
			if (!__needRatePlayerPrefsCheck)
				return false;

			// The first call stamps the current time, so the one-day wait counts from the first
			// check.
			if (!PlayerPrefs.HasKey("DDAdMobile_LastStartup_TIME"))
			{
				PlayerPrefs.SetString("DDAdMobile_LastStartup_TIME", DDDateTool.NowDateTimeString);
				GamePref.sInstance.Save();
			}

			string lastStartupTime = PlayerPrefs.GetString("DDAdMobile_LastStartup_TIME");
			DateTime time = DDDateTool.ParseDateTime(lastStartupTime);
			TimeSpan timeSpan = DDDateTool.Now - time;
			if (timeSpan.TotalDays < 1)
				return false;

			// The current version has already been rated, so checks stop for this session.
			if (PlayerPrefs.HasKey("DDAdMobile_LastRate_Version")
				&& PlayerPrefs.GetString("DDAdMobile_LastRate_Version") == Application.version
				&& PlayerPrefs.HasKey("DDAdMobile_NeedRate")
				&& PlayerPrefs.GetInt("DDAdMobile_NeedRate") == 1
			)
			{
				__lastCheckNeedRateTime = 0;
				__needRatePlayerPrefsCheck = false;
				return false;
			}

			// The countdown drops by one on each check, and by one more when the saved rate
			// version differs from the current one.
			if (__lastCheckNeedRateTime > 0)
			{
				// 在3天后升级成功
				if ( PlayerPrefs.HasKey("DDAdMobile_LastRate_Version")
					&& PlayerPrefs.GetString("DDAdMobile_LastRate_Version") != Application.version
				)
				{
					--__lastCheckNeedRateTime;
				}

				if (__lastCheckNeedRateTime > 0)
				{
					// 经过每天的再检查
					--__lastCheckNeedRateTime;
				}
			}

			// Once the countdown is spent, the method prompts unless this version is already
			// rated. Either way, checks are switched off for the session.
			if (__lastCheckNeedRateTime <= 0)
			{
				if (PlayerPrefs.HasKey("DDAdMobile_LastRate_Version")
				&& PlayerPrefs.GetString("DDAdMobile_LastRate_Version") == Application.version
				&& PlayerPrefs.HasKey("DDAdMobile_NeedRate")
				&& PlayerPrefs.GetInt("DDAdMobile_NeedRate") == 1
				)
				{
					__needRatePlayerPrefsCheck = false;
					return false;
				}
				else
				{
					// 进入最后3天的判断
					__needRatePlayerPrefsCheck = false;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A true result is cached for the session; a false one is worked out again on each call.
		/// </summary>
		bool __NeedPageAdForFirstRun()
		{
			if (__myNeedPageAd)
				return __myNeedPageAd;

			if (PlayerPrefs.HasKey("DDAdMobile_LastRate_Version")
				&& PlayerPrefs.GetString("DDAdMobile_LastRate_Version") == Application.version
				&& !PlayerPrefs.HasKey("DDAdMobile_NeedRate")
				&& PlayerPrefs.GetInt("DDAdMobile_NeedRate") == 1
				)
			{
				__myNeedPageAd = true;
			}
			else
			{
				__myNeedPageAd = __lastCheckNeedRateTime == 0;
			}
			return __myNeedPageAd;
		}

		/// <summary>
		/// Marks the current version as rated so __IsNeedRate stops prompting on later runs of this
		/// version.
		/// </summary>
		void __SaveNeedRate()
		{
			PlayerPrefs.SetInt("DDAdMobile_NeedRate", 1);
			PlayerPrefs.SetString("DDAdMobile_LastRate_Version", Application.version);
			GamePref.sInstance.Save();
		}
		#region Show Management

		int mQuickModeNum = 0;
		[NonSerialized]
		bool mIsNextShowForRewardAd = true;

		/// <summary>
		/// Countdown read by __IsNeedRate. It only ever changes in steps of one.
		/// </summary>
		float __lastCheckNeedRateTime = 0;
		bool __needRatePlayerPrefsCheck = true;

		bool __myNeedPageAd = false;

		enum ShowStatus
		{
			Idle,
			Showing
		}

		/// <summary>
		/// Stamp shared by PageAdShow and RewardAdShow, so a request of either kind within 1 second
		/// of the last accepted one is refused.
		/// </summary>
		float mLastClickShowRewardAd = 0;
		// 这种情况基本上就是显示 you win 无限命元素拿到之后，之前正好点击了有个广告，有个广告延迟显示了，之后播放。
		public void PageAdShow(Action<bool> aBonusAction = null)
		{
			// Runs gates in this order: skip the session's first page ad while no ad has been
			// shown yet (reported as true), rate prompt, page interval, 1-second debounce, init,
			// already showing, readiness. Each refusal calls aBonusAction(false), so the caller
			// always gets an answer.
			if (mSkipFirstPageAd && mLastShowAdTime == 0)
			{
				mSkipFirstPageAd = false;
				if (aBonusAction != null)
					aBonusAction(true);
				return;
			}
			DebugLog();
			DDLog.Log("进入PageAdShow 1");
			if (__IsNeedRate())
			{
				__SaveNeedRate();
				DDInterface.sInstance.rate.Rate();
				if (aBonusAction != null)
					aBonusAction(false);
				return;
			}
			DebugLog();
			DDLog.Log("进入PageAdShow 2");
			if (!__PageAdCanShowForce30Second(false))
			{
				// 小心，这里会导致当chaoping广告没有free的时候，会阻碍选图
				if (aBonusAction != null)
					aBonusAction(false);
				return;
			}
			DDLog.Log("进入PageAdShow 3");
			DebugLog();
			// Example: last accepted at 10.0 s, so a request at 10.6 s is refused and one at 11.2
			// s is accepted and becomes the new stamp. The stamp is set before the init and
			// readiness gates, so a request refused there still counts.
			float now = Time.realtimeSinceStartup;
			if (now - mLastClickShowRewardAd > 1)
			{
				mLastClickShowRewardAd = now;
			}
			else
			{
				if (aBonusAction != null)
					aBonusAction(false);
				return;
			}
			DebugLog();
			if (!mIsInited)
			{
				DDMsg.msgBox("Ad Not Init");
				DebugLog();
				if (aBonusAction != null)
					aBonusAction(false);
				return;
			}
			if (PageAdIsShowing())
			{
				DebugLog();
				if (aBonusAction != null)
					aBonusAction(false);
				return;
			}
			DDLog.Log("进入PageAdShow 4");
			DebugLog();
			if (!PageAdIsReady())
			{
				if (aBonusAction != null)
					aBonusAction(false);
				return;
			}
			DebugLog();
			
			DDLog.Log("进入PageAdShow 5");

			// The scale saved here is restored only when it is nonzero, so a game that was already
			// paused stays paused.
			float lastTimeScale = Time.timeScale;
			DDHourGlass.ShowHourGlass();
			// Hides the hourglass, restores the time scale and calls the caller's callback.
			// Exceptions from that callback are logged, not passed on.
			Action<bool> callBonusAction = delegate(bool aIsSuccess) {
				DDLog.Log("callBonusAction 被回调了", aBonusAction);
				DDHourGlass.HideHourGlass();
				if (lastTimeScale != 0)
					Time.timeScale = lastTimeScale;
				try
				{
					if (aBonusAction != null)
						aBonusAction(aIsSuccess);
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
			};
			Time.timeScale = 0;
			DebugLog();
			if (mCurrentPageAd != null)
			{
				// aleadyCall lets completion run once, whether the provider calls back first or
				// the delayed fallback fires first.
				bool aleadyCall = false;
				Action<bool> action = delegate(bool aSuccess) {
					if (aleadyCall)
						return;
					aleadyCall = true;
					DDLog.Log("Page Adapter 回调了本函数");
					mCurrentPageAd = null;
					__UpdatePageAdShowTime();
					try
					{
						callBonusAction(aSuccess);
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				};
				DDLog.Log("进入PageAdShow 6" + mCurrentPageAd);
				mCurrentPageAd.PageAdShow(action);
				DDLog.Log("进入PageAdShow 7");

				// 保险方案
				DDRealTimeDelayCall.sInstance.DelayCall(3, delegate {
					action(true);
				});

				return;
			}
			DebugLog();
			DDLog.Log("进入PageAdShow 8");
			if (mLastSelfAd != null)
			{
				// Self-ad completion relies only on the self ad's own callback; no delayed
				// fallback is scheduled here.
				Action<bool> action = delegate(bool aSuccess) {
					mLastSelfAd = null;
					__UpdatePageAdShowTime();
					try
					{
						callBonusAction(aSuccess);
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				};
				mLastSelfAd.PageAdShow(action);
				return;
			}
			DebugLog();
			// Nothing was cached even though readiness passed, so the method finishes as failure,
			// which still undoes the pause and hides the hourglass.
			callBonusAction(false);
		}
		/// <summary>
		/// 显示奖励广告
		/// </summary>
		/// <param name="aBonusAction">广告回调函数，true 显示成功，false显示失败</param>
		public void RewardAdShow(Action<bool> aBonusAction = null)
		{
			// Uses the same debounce, init and showing gates as PageAdShow, with message boxes but
			// no interval or rate gate. Providers are tried in RewardAdIsReady's order: first self
			// ad, video, page, last self ad.
			DebugLog();
			float now = Time.realtimeSinceStartup;
			if (now - mLastClickShowRewardAd > 1)
			{
				mLastClickShowRewardAd = now;
			}
			else
			{
				if (aBonusAction != null)
					aBonusAction(false);
				return;
			}
			DebugLog();
			if (!mIsInited)
			{
				DDMsg.msgBox("Ad Not Inited");
				if (aBonusAction != null)
					aBonusAction(false);
				return;
			}
			DebugLog();
			if (RewardAdIsShowing())
			{
				DDMsg.msgBox("Ad Aleady Showing");
				if (aBonusAction != null)
					aBonusAction(false);
				return;
			}
			DebugLog();
			if (!RewardAdIsReady())
			{
				DDMsg.msgBox("No Ad Fill");
				if (aBonusAction != null)
					aBonusAction(false);
				return;
			}
			DebugLog();
			
			
			float lastTimeScale = Time.timeScale;
			DDHourGlass.ShowHourGlass();
			Action<bool> callBonusAction = delegate(bool aIsSuccess)
			{
				DDHourGlass.HideHourGlass();
				if (lastTimeScale != 0)
					Time.timeScale = lastTimeScale;
				try
				{
					if (aBonusAction != null)
						aBonusAction(aIsSuccess);
				}
				catch (Exception ex)
				{
					Debug.LogException(ex);
				}
			};
			Time.timeScale = 0;
			DebugLog();
			// Every provider path below reports true to the caller, whatever success flag the
			// provider passes back.
			if (mFirstSelfAd != null && mFirstSelfAd.FirstIsAdReady永远失败())
			{
				SelfAdTemplateAI.sIsForPage = false;
				mFirstSelfAd.RewardAdShow(delegate(bool aSuccess)
				{
					mFirstSelfAd = null;
					__UpdatePageAdShowTime();
					try
					{
						callBonusAction(true);
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				});
				return;
			}
			DebugLog();
			if (mCurrentVideoAd != null)
			{
				var aleadyCall = false;
				var action = new Action<bool>(delegate(bool aSuccess)
				{
					if (aleadyCall)
						return;
					aleadyCall = true;
					mCurrentVideoAd = null;
					__UpdatePageAdShowTime();
					try
					{
						callBonusAction(true);
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				});
				DDLog.Log("mCurrentVideoAd.RewardAdShow mCurrentVideoAd.GetType()", mCurrentVideoAd.GetType());
				mCurrentVideoAd.RewardAdShow(action);

				// 保险方案
				DDRealTimeDelayCall.sInstance.DelayCall(3, delegate
				{
					action(true);
				});

				return;
			}
			DebugLog();
			if (mCurrentPageAd != null)
			{
				var aleadyCall = false;
				var action = new Action<bool>(delegate(bool aSuccess)
				{
					if (aleadyCall)
						return;
					aleadyCall = true;
					mCurrentPageAd = null;
					__UpdatePageAdShowTime();
					try
					{
						callBonusAction(true);
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				});
				DDLog.Log("mCurrentPageAd.PageAdShow mCurrentPageAd.GetType()", mCurrentPageAd.GetType());
				mCurrentPageAd.PageAdShow(action);

				// 保险方案
				DDRealTimeDelayCall.sInstance.DelayCall(3, delegate
				{
					action(true);
				});
				return;
			} 
			 
			DebugLog();
			if (mLastSelfAd != null)
			{
				SelfAdTemplateAI.sIsForPage = false;
				mLastSelfAd.RewardAdShow(delegate(bool aSuccess)
				{
					mLastSelfAd = null;
					__UpdatePageAdShowTime();
					try
					{
						callBonusAction(true);
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
				});
				return;
			}
			DebugLog();
			// Reports true even when no provider was cached.
			callBonusAction(true);
		}

		/// <summary>
		/// Returns false when fewer than pageInterval seconds (30 for self ads) have passed since
		/// the last ad; Mathf.Abs also blocks a negative gap of that size. Example: interval 60,
		/// last ad at 100, now 130, gap 30, so blocked. Before any ad, mLastShowAdTime is 0, so the
		/// first seconds of a session are blocked too.
		/// </summary>
		bool __PageAdCanShowForce30Second(bool forSelfAd)
		{
			float diff_time = Time.realtimeSinceStartup - mLastShowAdTime;
			int pageInterval = DDMobileSelfAd.sInstance.GetPageInterval();
			if (Mathf.Abs(diff_time) < (forSelfAd ? 30 : pageInterval))
				return false;
			return true;
		}

		/// <summary>
		/// Called from each completion callback, so the page interval and quick-mode gate are
		/// measured from when an ad finished.
		/// </summary>
		public void __UpdatePageAdShowTime()
		{
			mLastShowAdTime = Time.realtimeSinceStartup;
		}
		#endregion
		/// <summary>
		/// Lets the first PageAdShow of a session report success without showing anything, as long
		/// as no ad has completed yet.
		/// </summary>
		bool mSkipFirstPageAd = true;
		#endregion

		/// <summary>
		/// Real-time stamp of the last completed ad; 0 until the first one.
		/// </summary>
		float mLastShowAdTime = 0;
		float mLastResumeTime = 0; 

		/// <summary>
		/// Starts at construction time, so a resume within 300 seconds of start-up sends no
		/// request.
		/// </summary>
		DateTime mLastResumeUp = DDDateTool.Now;
		DDMobileSelfAd mSelfAd;
		IDDAdPage mCurrentPageAd;
		IDDAdReward mCurrentVideoAd;
		DDMobileSelfAd mFirstSelfAd = null;
		DDMobileSelfAd mLastSelfAd = null;

		bool mIsInited = false;
		/// <summary>
		/// Sets mIsInited first, then builds fresh dictionaries, so calling Init again does not
		/// fail on duplicate keys from Add. FacebookVideo has a weight but no provider here, so
		/// __PickAdVideo filters it out.
		/// </summary>
		public void Init()
		{
			mIsInited = true;
			var delayCallManager = DDMTDelayCallManager.sInstance;
 			DDLog.Log("12 44");
			mAdBanner = _DDAdmobBannerAD.sInstance;
 			DDLog.Log("12 45");
			mRewardAds = new Dictionary<AdType, IDDAdReward>();
			mPageAds = new Dictionary<AdType, IDDAdPage>();
			DDLog.Log("12");
			mSelfAd = DDMobileSelfAd.sInstance;
			mPageAds.Add(AdType.AdmobPage, _DDAdmobPageAD.sInstance);
			mRewardAds.Add(AdType.AdmobVideo, _DDAdmobVideoAD.sInstance);

			mPageAds.Add(AdType.UnityPage, _DDUnityPageAD.sInstance);
			mRewardAds.Add(AdType.UnityVideo, _DDUnityVideoAD.sInstance);

			mPageAds.Add(AdType.FacebookPage, _DDFacebookPageAd.sInstance);
		}

		/// <summary>
		/// The value names double as ini keys in UpdateAdPercentWithIni, so renaming a value
		/// changes which ini entry controls its weight.
		/// </summary>
		public enum AdType
		{
			None,
			AdmobPage,
			AdmobVideo,
			UnityPage,
			UnityVideo,
			FacebookPage,
			FacebookVideo,
		}

		/// <summary>
		/// Registers the pause callback and then initialises, so each instance is usable as soon as
		/// it is built.
		/// </summary>
		public DDMobileAd()
		{
			DDApplicationPause.sInstance.AddApplicationPauseCallback(OnApplicationPause);
			Init();
		}
		bool mSkipNextBgSelfAd = false;
		internal void mySkipNextBGSelfAd()
		{
			mSkipNextBgSelfAd = true;
		}
		/// <summary>
		/// On resume, if more than 300 seconds have passed in either direction since the last
		/// report, it builds a URL from php_resume_url plus parameters that include the real time
		/// since the previous report. It then fetches that URL and parses the reply as an ini to
		/// update the weights. A failed request leaves the weights unchanged.
		/// </summary>
		void OnApplicationPause(bool pause)
		{
			if (!mIsInited)
				return;
			if (!pause)
			{
				DateTime now = DDDateTool.Now;
				TimeSpan diff_time = now - mLastResumeUp;
				if (diff_time.TotalSeconds < -300 || diff_time.TotalSeconds > 300)
				{
					mLastResumeUp = now;
					var delta_time = Time.realtimeSinceStartup - mLastResumeTime;
					mLastResumeTime = Time.realtimeSinceStartup; // 用于计算时间
					var php_resume_url = mSelfAd.php_resume_url + "?" + _DDUploadInfo.GetResumeUrlParams(delta_time);
					DDLog.Log(php_resume_url);
					DDWWW.StartWWW(php_resume_url, delegate(WWW www, object aUserData) {
						if (!String.IsNullOrEmpty(www.error))
							return;
						var text = www.text;
						DDIni ini = new DDIni();
						ini.OpenFromString(text);
						UpdateAdPercentWithIni(ini);
					}, null);
				}
			}
			if (!pause)
			{
				mSkipNextBgSelfAd = true;
				if (mSkipNextBgSelfAd)
				{
					mSkipNextBgSelfAd = false;
					return;
				}
				// The self page ad shows only when nothing is showing, no foreground callback is
				// registered, the ad is ready and 30 seconds have passed since the last ad. Its
				// callback restores the saved time scale.
				if (PageAdIsShowing() || RewardAdIsShowing() || mSelfAd.PageAdIsShowing())
					return;
				if (!DDForegroundEvent.HasFGEventCallback() && mSelfAd.PageAdIsReady() && __PageAdCanShowForce30Second(true))
				{
					float lastTimeScale = Time.timeScale;
					Time.timeScale = 0;
					mSelfAd.PageAdShow(delegate(bool aSuccess) {
						__UpdatePageAdShowTime();
						if (lastTimeScale != 0)
							Time.timeScale = lastTimeScale;
					});
				}
			}
		}
	}
}

/*
 * Downloads a self-promotion ad list (an ini) from a server, saves each ad image locally after a
 * SHA-1 check, and picks cached ads round-robin to show as page or reward ads. The constructor
 * loads the last saved list and schedules the ini download. A successful ini replaces the list and
 * starts a chain of single image downloads, each scheduling the next. A batch number travels with
 * every delayed step, so callbacks from an older run stop once a restart has bumped it. Readiness,
 * showing state and the last picked index are shared by the picking and showing methods and are
 * reset whenever a new list arrives.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Text;

namespace RENLAVO
{
    public class DDMobileSelfAd : IDDAdReward, IDDAdPage
    {
        public static string CONST_SELF_PERCENT_KEY = "self_percent";
        public static string CONST_COUNT_KEY = "count";
        public static string CONST_COUNT_PAGE_INTERVAL_KEY = "page_interval_count";

        string ad_ini_url = "http://www.adserver.example/ads/adv2/adv2_android_ini.php";
        public string php_resume_url = "http://www.adserver.example/ads/php/resume.php";

        public float SelfAdPercent { get { return mSelfAdPercent; } }

        /// <summary>
        /// Read from the saved ini at start and again from each downloaded ini.
        /// </summary>
        private float mSelfAdPercent;
        /// <summary>
        /// Set when RewardAdIsReady has chosen mLastPickIndex; it stays set until that ad is shown
        /// or a new list arrives, so repeated readiness checks keep the same pick.
        /// </summary>
        private bool mIsAdReady;
        private bool mIsShowing;
        private static DDMobileSelfAd _sInstance;

        /// <summary>
        /// At most one ini and one image request are in flight; StartIniWWW refuses to start while
        /// either flag is set.
        /// </summary>
        bool mIniDownloading = false;
        bool mJpgDownloading = false;
        /// <summary>
        /// Value returned by GetPageInterval when the ini has no entry for the running app number.
        /// </summary>
        public int mDefaultPageInterval = 40;
        /// <summary>
        /// Maps an app number to its interval; rebuilt on every LoadAdCachingFromIni call.
        /// </summary>
        public Dictionary<int, int> mPageInterval = new Dictionary<int, int>();

        private DDMobileSelfAd()
        {
            // For the DD0 publisher, both server URLs get a 0 inserted right after the host.
            if (DDGlobalData.PUBLISHER_TYPE == DDGlobalData.enumPUBLISHER_TYPE.DD0)
            {
                ad_ini_url = ad_ini_url.Replace("adserver.example/", "adserver.example/0");
                php_resume_url = php_resume_url.Replace("adserver.example/", "adserver.example/0");
            }

            // Bumping the batch before the first start lets the delayed StartIniWWW carry the
            // current batch and pass its check.
            mDownloadBatching++;
            // Loading the saved list first makes already cached ads usable before the server
            // answers.
            mAdIDSList = LoadLocalAdCaching(out mSelfAdPercent);
            DDDelay.DelayCall(0f, () => StartIniWWW(mDownloadBatching));
        }
        public int GetPageInterval()
        {
            int ret;
            if (mPageInterval.TryGetValue(DDIap.sInstance.pGlobalAppNum, out ret))
            {
                return ret;
            }
            else
            {
                return mDefaultPageInterval;
            }
        }
        private void SaveAdCaching()
        {
            DDIni ini = new DDIni();
            ini.SetValue(CONST_SELF_PERCENT_KEY, mSelfAdPercent);
            ini.SetValue(CONST_COUNT_KEY, mAdIDSList.Count);
            for (int i = 0; i < mAdIDSList.Count; i++)
            {
                mAdIDSList[i].ToIni(ini, i);
            }
            ini.WriteToSaveDir("AdV2CachingANDROID.ini");
        }

        private List<AdV2Caching> LoadLocalAdCaching(out float aSelfPercent)
        {
            DDIni ini = new DDIni();
            ini.OpenFromSaveDir("AdV2CachingANDROID.ini");
            aSelfPercent = ini.GetFloat(CONST_SELF_PERCENT_KEY, 0);
            return LoadAdCachingFromIni(ini);
        }


        private List<AdV2Caching> LoadAdCachingFromIni(DDIni ini)
        {
            List<AdV2Caching> ret = new List<AdV2Caching>();
            mSelfAdPercent = ini.GetFloat(CONST_SELF_PERCENT_KEY, 0);

            mPageInterval.Clear();
            int page_interval_count = ini.GetInt(CONST_COUNT_PAGE_INTERVAL_KEY, 0);
            for (int i = 0; i < page_interval_count; i++)
            {
                string page_interval_num = "page_interval_num_" + i;
                string page_interval_second = "page_interval_second_" + i;

                int num = ini.GetInt(page_interval_num, 0);
                if (num == 0)
                {
                    continue;
                }
                int second = ini.GetInt(page_interval_second, mDefaultPageInterval);
                mPageInterval[num] = second;
            }

            int count = ini.GetInt(CONST_COUNT_KEY, 0);
            for (int i = 0; i < count; i++)
            {
                AdV2Caching one = new AdV2Caching();
                if (one.FromIni(ini, i))
                {
                    ret.Add(one);
                }
            }

            // SortedDictionary enumerates keys in ascending order. So for sort orders 2, 1, 1 the
            // two order-1 items come first and the order-2 item comes last.
            SortedDictionary<int, List<AdV2Caching>> topSortedOrderDic = new SortedDictionary<int, List<AdV2Caching>>();
            foreach (AdV2Caching item in ret)
            {
                if (!topSortedOrderDic.ContainsKey(item.sorted_order))
                {
                    List<AdV2Caching> aList = new List<AdV2Caching>();
                    topSortedOrderDic.Add(item.sorted_order, aList);
                }
                topSortedOrderDic[item.sorted_order].Add(item);
            }
            ret.Clear();

            foreach (var kv in topSortedOrderDic)
            {
                List<AdV2Caching> aList = kv.Value;
                // Drawing random indices until the group is empty shuffles the items that share a
                // sort order.
                while (aList.Count > 0)
                {
                    int aIndex = DDAdRandom.Range(0, aList.Count);
                    ret.Add(aList[aIndex]);
                    aList.RemoveAt(aIndex);
                }
            }

            return ret;
        }

        public static DDMobileSelfAd sInstance
        {
            get
            {
                // Created lazily, so loading the cache and scheduling the first download happen on
                // the first access.
                if (_sInstance == null)
                {
                    _sInstance = new DDMobileSelfAd();
                }
                return _sInstance;
            }
        }

        private void StartIniWWW(object aDownloadBatching)
        {
            if (aDownloadBatching.ToString() != mDownloadBatching.ToString())
            {
                DDLog.Log(aDownloadBatching, mDownloadBatching);
                return;
            }

            if (mIniDownloading || mJpgDownloading)
            {
                return;
            }
            mIniDownloading = true;

            string url = ad_ini_url + "?" + _DDUploadInfo.GetUploadUrlParams();
            DDWWW.StartWWW(url, (www, myObj) => OnIniWWWDone(www, myObj), aDownloadBatching);
        }

        private void RestartIniWWW()
        {
            if (mIniDownloading || mJpgDownloading)
            {
                return;
            }
            mRetryTimes = 20;
            mDownloadBatching++;
            StartIniWWW(mDownloadBatching);
        }

        private void OnIniWWWDone(WWW www, object aDownloadBatching)
        {
            mIniDownloading = false;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("OnIniWWWDone出错了, error" + www.error + ", url=" + www.url);
                if (mRetryTimes > 0)
                {
                    mRetryTimes--;
                    DDDelay.DelayCall(mRetryDelay, StartIniWWW, aDownloadBatching);
                }
                return;
            }

            string text = www.text;
            DDIni ini = new DDIni();
            ini.OpenFromString(text);
            mSelfAdPercent = ini.GetFloat(CONST_SELF_PERCENT_KEY, 0);
            ((DDMobileAd)DDInterface.sInstance.ad).UpdateAdPercentWithIni(ini);

            List<AdV2Caching> newAdIDSList = LoadAdCachingFromIni(ini);
            //保留原来的快取资料状况
            foreach (var one in newAdIDSList)
            {
                foreach (var old in mAdIDSList)
                {
                    // An item keeps its cached state only if the old list had it cached under the
                    // same numid with a matching SHA-1, compared case-insensitively. A changed
                    // SHA-1 forces a fresh download, and an item with no old match keeps the
                    // caching value the server ini carried.
                    if (one.numid == old.numid)
                    {
                        if (old.caching && one.sha1.Equals(old.sha1, StringComparison.OrdinalIgnoreCase))
                        {
                            one.caching = true;
                        }
                        else
                        {
                            one.caching = false;
                        }
                        break;
                    }
                }
            }
            mAdIDSList = newAdIDSList;
            // The old pick index may point at a different item in the new list, so readiness is
            // cleared and picking restarts from index 0.
            mIsAdReady = false;
            mLastPickIndex = -1;
            // Saving before the image downloads start records the merged caching flags.
            SaveAdCaching();
            StartJpgWWW(aDownloadBatching);
        }

        public static string GetJpgFileInSaveDir(string numid)
        {
            DDLog.Log("numid", numid);
            return "adv2_android_" + numid + ".jpg";
        }

        private void StartJpgWWW(object aDownloadBatching)
        {
            if (aDownloadBatching.ToString() != mDownloadBatching.ToString())
            {
                DDLog.Log(aDownloadBatching, mDownloadBatching);
                return;
            }

            if (mJpgDownloading)
            {
                return;
            }

            // Set before the early exits, and each of those exits clears it again.
            mJpgDownloading = true;
            if (mAdIDSList.Count == 0)
            {
                mJpgDownloading = false;
                return;
            }

            bool isAllCaching = true;
            for (int i = 0; i < mAdIDSList.Count; i++)
            {
                if (!mAdIDSList[i].caching)
                {
                    isAllCaching = false;
                    break;
                }
            }
            if (isAllCaching)
            {
                mJpgDownloading = false;
                return;
            }

            int maybe = -1;
            for (int i = 0; i < mAdIDSList.Count; i++)
            {
                if (mAdIDSList[i].downloading)
                {
                    mAdIDSList[i].downloading = false;
                    maybe = i;
                    break;
                }
            }

            if (maybe >= 0)
            {
                if (maybe == mAdIDSList.Count - 1)
                {
                    maybe = 0;
                }
                else
                {
                    maybe++;
                }
            }
            else
            {
                maybe = 0;
            }
            if (mAdIDSList[maybe].caching)
            {
                int found = -1;
                for (int i = maybe; i < mAdIDSList.Count; i++)
                {
                    if (!mAdIDSList[i].caching)
                    {
                        found = i;
                        break;
                    }
                }
                if (found < 0)
                {
                    for (int i = 0; i < maybe; i++)
                    {
                        if (!mAdIDSList[i].caching)
                        {
                            found = i;
                            break;
                        }
                    }
                }

                if (found < 0)
                {
                    mJpgDownloading = false;
                    return;
                }
                maybe = found;
            }

            // The flag tells OnJpgWWWDone which item to verify; it stays set until the next
            // StartJpgWWW call moves past it.
            mAdIDSList[maybe].downloading = true;
            // The image URL is the ini URL cut before its last adv2_ plus the file name, so images
            // are fetched from the same server directory as the ini.
            string url = ad_ini_url.Substring(0, ad_ini_url.LastIndexOf("adv2_"));
            url += GetJpgFileInSaveDir(mAdIDSList[maybe].numid);
            DDWWW.StartWWW(url, (www, myObj) => OnJpgWWWDone(www, myObj), aDownloadBatching);
        }

        /// <summary>
        /// -1 means nothing has been picked yet; RewardAdIsReady then scans from index 0.
        /// </summary>
        int mLastPickIndex = -1;
        /// <summary>
        /// Incremented by the constructor and by each restart; every delayed step carries the value
        /// it was started with.
        /// </summary>
        int mDownloadBatching = 1;
        /// <summary>
        /// Seconds to wait before retrying a failed ini or image request.
        /// </summary>
        int mRetryDelay = 10;
        /// <summary>
        /// Retries left for ini and image requests together; only RestartIniWWW resets it.
        /// </summary>
        int mRetryTimes = 20;

        private void OnJpgWWWDone(WWW www, object aDownloadBatching)
        {
            mJpgDownloading = false;
            if (!string.IsNullOrEmpty(www.error))
            {
                DDLog.Log(mRetryTimes, "OnJpgWWWDone出错了, error" + www.error + ", url=" + www.url);
                if (mRetryTimes > 0)
                {
                    mRetryTimes--;
                    DDDelay.DelayCall(mRetryDelay, StartJpgWWW, aDownloadBatching);
                }
                return;
            }

            int maybe = -1;
            for (int i = 0; i < mAdIDSList.Count; i++)
            {
                if (mAdIDSList[i].downloading)
                {
                    maybe = i;
                    break;
                }
            }
            if (maybe >= 0)
            {
                byte[] bts = www.bytes;
                string sha1 = DDSha1.ComputeSha1LowerCase(bts);
                if (mAdIDSList[maybe].sha1.Equals(sha1, StringComparison.OrdinalIgnoreCase))
                {
                    string jpgFile = GetJpgFileInSaveDir(mAdIDSList[maybe].numid);
                    DDFile.writeToSavePath(jpgFile, bts);
                    mAdIDSList[maybe].caching = true;
                    SaveAdCaching();
                }
                else
                {
                    DDLog.Log("sha1校验不一致，服务器", maybe, mAdIDSList[maybe].numid, mAdIDSList[maybe].sha1, "客户端", sha1);
                }
                DDDelay.DelayCall(1, StartJpgWWW, aDownloadBatching);
            }
        }

        /// <summary>
        /// Counts down on each shown ad, so FirstIsAdReady永远失败 can report ready only for the first
        /// two shows.
        /// </summary>
        public int mFirstShow = 2;
        public bool FirstIsAdReady永远失败()
        {
            if (RewardAdIsShowing())
            {
                return false;
            }

            if (mFirstShow > 0)
            {
                return RewardAdIsReady();
            }

            return false;
        }

        bool IsSameAppID(AdV2Caching aAdV2Caching)
        {
            return DDIap.sInstance.pGlobalAppNum.ToString() == aAdV2Caching.numid;
        }
        public bool PageAdIsReady()
        {
            return RewardAdIsReady();
        }

        public bool RewardAdIsReady()
        {
            if (mIsAdReady)
            {
                return true;
            }

            // No new pick is made while an ad is on screen.
            if (mIsShowing)
            {
                return false;
            }

            if (mAdIDSList.Count > 0)
            {
                if (mLastPickIndex == -1)
                {
                    mLastPickIndex = mAdIDSList.Count - 1;
                }

                for (int i = mLastPickIndex + 1; i < mAdIDSList.Count; i++)
                {
                    if (mAdIDSList[i].caching && !IsSameAppID(mAdIDSList[i]))
                    {
                        mLastPickIndex = i;
                        mIsAdReady = true;
                        return true;
                    }
                }

                for (int i = 0; i <= mLastPickIndex; i++)
                {
                    if (mAdIDSList[i].caching && !IsSameAppID(mAdIDSList[i]))
                    {
                        mLastPickIndex = i;
                        mIsAdReady = true;
                        return true;
                    }
                }
            }

            return false;
        }

        public bool PageAdIsShowing()
        {
            return RewardAdIsShowing();
        }

        public bool RewardAdIsShowing()
        {
            return mIsShowing;
        }

        public void PageAdShow(Action<bool> aBonusAction = null)
        {
            RewardAdShow(aBonusAction);
        }

        DateTime mLastShowDateTime = DDDateTool.Now;
        public void CheckNeedRestartDownloadIni(bool force)
        {
            DateTime now = DDDateTool.Now;
            if (force || (now - mLastShowDateTime).TotalSeconds < -21600 || (now - mLastShowDateTime).TotalSeconds > 21600)
            {
                mLastShowDateTime = now;
                RestartIniWWW();
            }
        }

        public void RewardAdShow(Action<bool> aBonusAction = null)
        {
            DDHourGlass.HideHourGlass();
            if (RewardAdIsShowing())
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                return;
            }

            if (!RewardAdIsReady())
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                return;
            }

            if (!mIsAdReady)
            {
                if (aBonusAction != null)
                {
                    aBonusAction(false);
                }
                return;
            }

            if (mLastPickIndex >= mAdIDSList.Count || mLastPickIndex < 0)
            {
                if (aBonusAction != null)
                {
                    aBonusAction(true);
                }
                return;
            }

            string jpgFile = GetJpgFileInSaveDir(mAdIDSList[mLastPickIndex].numid);
            string url = mAdIDSList[mLastPickIndex].android_url;

            // Runs when the ad template closes. It clears the showing flag first so the next ad
            // can be picked, and keeps an exception from the caller's callback from skipping the
            // page ad time update and the ini refresh check.
            Action<bool> closeFunc =
                aIsBonus =>
                {
                    mIsShowing = false;
                    try
                    {
                        if (aBonusAction != null)
                        {
                            aBonusAction(aIsBonus);
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                    ((DDMobileAd)DDInterface.sInstance.ad).__UpdatePageAdShowTime();

                    CheckNeedRestartDownloadIni(false);
                };

            DDHourGlass.HideHourGlass();
            DDInterface.sInstance.log.LogEvent("selfad show");
            SelfAdTemplateAI.Show(mAdIDSList[mLastPickIndex].numid, jpgFile, url, closeFunc);
            mIsShowing = true;
            // Clearing the ready flag makes the next readiness check advance past this ad.
            mIsAdReady = false;

            if (mFirstShow > 0)
            {
                mFirstShow--;
            }
        }

        /// <summary>
        /// Positions in this list are what mLastPickIndex and the downloading scan refer to.
        /// </summary>
        private List<AdV2Caching> mAdIDSList = new List<AdV2Caching>();
        public class AdV2Caching
        {
            public int sorted_order;
            public string numid = string.Empty;
            public bool caching;
            public string sha1 = string.Empty;
            public string android_url = string.Empty;
            public string iphone_url = string.Empty;
            public bool downloading;

            public bool FromIni(DDIni ini, int index)
            {
                string section = "item_" + index;
                if (!ini.ContainsKey(section, "sorted_order"))
                {
                    return false;
                }
                this.sorted_order = ini.GetInt(section, "sorted_order", 0);
                this.numid = ini.GetStringWithSection(section, "numid", string.Empty);
                this.caching = ini.GetBool(section, "caching", false);
                this.sha1 = ini.GetStringWithSection(section, "sha1", string.Empty);
                this.android_url = ini.GetStringWithSection(section, "android_url", "https://www.google.com");
                this.iphone_url = ini.GetStringWithSection(section, "iphone_url", "https://www.apple.com");
                this.downloading = false;
                return true;
            }
            public void ToIni(DDIni ini, int index)
            {
                string section = "item_" + index;
                ini.SetValue(section, "sorted_order", this.sorted_order);
                ini.SetValue(section, "numid", this.numid);
                ini.SetValue(section, "caching", this.caching);
                ini.SetValue(section, "sha1", this.sha1);
                ini.SetValue(section, "android_url", this.android_url);
                ini.SetValue(section, "iphone_url", this.iphone_url);
            }
            public override string ToString()
            {
                StringBuilder strBD = new StringBuilder();
                strBD.Append("AdV2Caching{");
                strBD.Append("sorted_order=").Append(this.sorted_order);
                strBD.Append(",numid=").Append(this.numid);
                strBD.Append(",caching=").Append(this.caching);
                strBD.Append(",sha1=").Append(this.sha1);
                strBD.Append(",android_url=").Append(this.android_url);
                strBD.Append(",iphone_url=").Append(this.iphone_url);
                strBD.Append("}");
                return strBD.ToString();
            }

        }
    }
}

/*
 * Holds static app-wide settings: a store URL, ad unit ids and keys per platform, and a publisher
 * type. They must be assigned at startup before use. APPSTORE_STOREID derives a numeric-style id
 * from the URL on each read. CheckGlobalData checks every setting and reports each one left
 * unassigned, both in the log and in a message box.
 */
using System;
using UnityEngine;

namespace RENLAVO
{
    public class DDGlobalData
    {
        #region 全局配置数据, 全局唯一不可更改区, 不允许重复初始化时更改  必须自己设置一次 , UNITY的静态有个bug, 非必须绝对重复设置

        public static string APPSTORE_URL = null;

        /// <summary>
        /// Takes the text after the first "/id", up to the next '?' or the end. Example:
        /// ".../app/x/id12345?mt=8" gives "12345". A null APPSTORE_URL throws.
        /// </summary>
        public static string APPSTORE_STOREID {
            get {
                // If "/id" is absent, IndexOf gives -1, so the search below starts at index 2.
                int a = APPSTORE_URL.IndexOf("/id");
                a += "/id".Length;
                int b = APPSTORE_URL.IndexOf('?', a);
                string vRet = null;
                // Because the search starts at index a, which is at least 2, b is either -1 or at
                // least a.
                if (b > 0) {
                    vRet = APPSTORE_URL.Substring(a, b - a);
                } else {
                    vRet = APPSTORE_URL.Substring(a);
                }
                return vRet;
            }
        }

        public static string ANDROID_ADMOB_APPID;
        public static string ANDROID_ADMOB_BANNER;
        public static string ANDROID_ADMOB_PAGE;
        public static string ANDROID_ADMOB_REWARD_VIDEO;

        public static string IOS_ADMOB_APPID;
        public static string IOS_ADMOB_BANNER;
        public static string IOS_ADMOB_PAGE;
        public static string IOS_ADMOB_REWARD_VIDEO;


        public static string ANDROID_FACEBOOK_BANNER_KEY;
        public static string ANDROID_FACEBOOK_PAGE_KEY;
        public static string ANDROID_FACEBOOK_VIDEO_KEY;

        public static string IOS_FACEBOOK_BANNER_KEY;
        public static string IOS_FACEBOOK_PAGE_KEY;
        public static string IOS_FACEBOOK_VIDEO_KEY;

        /// <summary>
        /// UNSET is the first member, so it is the field's default value until assigned.
        /// </summary>
        public enum enumPUBLISHER_TYPE {
            UNSET,
            DD0,
            GT7,
        }
        public static enumPUBLISHER_TYPE PUBLISHER_TYPE;

        /// <summary>
        /// Only null is reported; an empty string passes.
        /// </summary>
        private static void myCheckGlobalData(string label, string value) {
            if (value == null) {
                DDLog.LogError("label=" + label + ", null");
                DDMsg.msgBox("需要设置全局信息, label=" + label + ", null");
            }
        }

        /// <summary>
        /// Reports all missing values in one pass rather than stopping at the first.
        /// </summary>
        internal static void CheckGlobalData() {
            myCheckGlobalData("APPSTORE_URL", APPSTORE_URL);

            myCheckGlobalData("ANDROID_ADMOB_APPID", ANDROID_ADMOB_APPID);
            myCheckGlobalData("ANDROID_ADMOB_BANNER", ANDROID_ADMOB_BANNER);
            myCheckGlobalData("ANDROID_ADMOB_PAGE", ANDROID_ADMOB_PAGE);
            myCheckGlobalData("ANDROID_ADMOB_REWARD_VIDEO", ANDROID_ADMOB_REWARD_VIDEO);

            myCheckGlobalData("IOS_ADMOB_APPID", IOS_ADMOB_APPID);
            myCheckGlobalData("IOS_ADMOB_BANNER", IOS_ADMOB_BANNER);
            myCheckGlobalData("IOS_ADMOB_PAGE", IOS_ADMOB_PAGE);
            myCheckGlobalData("IOS_ADMOB_REWARD_VIDEO", IOS_ADMOB_REWARD_VIDEO);

            myCheckGlobalData("ANDROID_FACEBOOK_BANNER_KEY", ANDROID_FACEBOOK_BANNER_KEY);
            myCheckGlobalData("ANDROID_FACEBOOK_PAGE_KEY", ANDROID_FACEBOOK_PAGE_KEY);
            myCheckGlobalData("ANDROID_FACEBOOK_VIDEO_KEY", ANDROID_FACEBOOK_VIDEO_KEY);

            myCheckGlobalData("IOS_FACEBOOK_BANNER_KEY", IOS_FACEBOOK_BANNER_KEY);
            myCheckGlobalData("IOS_FACEBOOK_PAGE_KEY", IOS_FACEBOOK_PAGE_KEY);
            myCheckGlobalData("IOS_FACEBOOK_VIDEO_KEY", IOS_FACEBOOK_VIDEO_KEY);
            // The enum field defaults to UNSET, so this catches a publisher type that was never
            // assigned.
            if ( PUBLISHER_TYPE == enumPUBLISHER_TYPE.UNSET ) {
                DDLog.LogError("label=PUBLISHER_TYPE", DDGlobalData.enumPUBLISHER_TYPE.UNSET);
                DDMsg.msgBox("需要设置全局信息, label=PUBLISHER_TYPE, " + DDGlobalData.enumPUBLISHER_TYPE.UNSET);
            }
            
        }

        #endregion
    }
}

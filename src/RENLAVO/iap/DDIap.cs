/*
 * Singleton facade for in-app purchases: registration, buying, restore, bought-item queries, Init
 * and product info all forward to DDInterface.sInstance.iap, so their behaviour depends on that
 * implementation. On its own it checks the app number against the bundle identifier, opens the
 * policy pages and supplies the subscription rule text.
 */
using UnityEngine;

namespace RENLAVO
{
    public class DDIap : MonoBehaviour, IDDIAP
    {
        static DDIap _sInstance = null;
        /// <summary>
        /// Starts at 9999, which the getter treats, like 0, as not set.
        /// </summary>
        int mGlobalAppNum = 9999;
        public static DDIap sInstance
        {
            get
            {
                // Created on first access and kept across scene loads; Unity's overloaded null
                // comparison also replaces a destroyed instance.
                if (_sInstance == null)
                {
                    GameObject go = new GameObject();
                    go.name = "__DDIap";
                    DontDestroyOnLoad(go);
                    _sInstance = go.AddComponent<DDIap>();
                }
                return _sInstance;
            }
        }
        /// <summary>
        /// global app number
        /// Application.identifier ends with .gABCD, ABCD = global app code
        /// </summary>
        public int pGlobalAppNum
        {
            get
            {
                // Reading a value still at 9999 or 0 shows a message box and logs an error on
                // every read, but the value is returned anyway.
                if (mGlobalAppNum == 9999 || mGlobalAppNum == 0)
                {
                    DDMsg.msgBox("出错, 9999问题");
                    DDLog.LogError("出错, 9999问题");
                }

                return mGlobalAppNum;
            }
            set
            {
                string bundleID = Application.identifier;
                bool findIt = false;
                // Example: an identifier ending ".g7777" yields "7777", which parses, round-trips
                // and equals 7777, so findIt is set. "g07777" fails the round-trip check, and a
                // ".g" earlier in the name, such as ".game", yields text that fails to parse.
                if(Application.identifier.IndexOf(".g") >= 0)
                {
                    string numberAfterBundleID = Application.identifier.Substring(Application.identifier.LastIndexOf(".g") + 2);
                    int ii = 0;
                    if(int.TryParse(numberAfterBundleID, out ii) && ii.ToString() == numberAfterBundleID && ii == value)
                    {
                        findIt = true;
                    }
                }

                if (!findIt)
                {
                    DDMsg.msgBox("需要把 pGlobalAppNum 修改成com.welvetia.gABCD 的 ABCD 相同。" + value + ", " + Application.identifier);
                }

                // Stored even when the check fails; the message box is only a warning.
                mGlobalAppNum = value;
            }
        }

        ////注册内购道具
        //消耗款 consumable
        public void RegComsumable可消耗(string aItemID)
        {
            DDInterface.sInstance.iap.RegComsumable可消耗(aItemID);
        }
        //Non-consumable 非消耗款 (no-expiry)
        public void RegNonComsumable不可消耗(string aItemID)
        {
            DDInterface.sInstance.iap.RegNonComsumable不可消耗(aItemID);
        }

        //Subscription  订阅款
        public void RegSubscription订阅(string aItemID)
        {
            DDInterface.sInstance.iap.RegSubscription订阅(aItemID);
        }
        ////注册内购道具 END


        //查询购买过的Item, TransactionID的结果. 如果用户删除本程序再安装的话，可以用到此接口获取过去曾经购买过的 订阅/NC/C 类型的货物.
        public void RegFindBoughtDelay(IDDIAPCallback.OnBought aOnBought)
        {
            // Registers a callback for later delivery of the bought item set, instead of querying
            // immediately.
            DDInterface.sInstance.iap.RegFindBoughtDelay(aOnBought);
        }

        //瞬间调用restore接口.
        //不需要把RegFindBoughtDelay 排队了。马上执行 Restore。
        public void RestoreImmediately(IDDIAPCallback.OnRestore aOnRestore)
        {
            // Runs restore at once, without queuing behind RegFindBoughtDelay; the callback
            // receives item identifiers.
            DDInterface.sInstance.iap.RestoreImmediately(aOnRestore);
        }

        public void Buy(string aItemID, IDDIAPCallback.OnBuy aOnBuy)
        {
            DDInterface.sInstance.iap.Buy(aItemID, aOnBuy);
        }

        ///// info
        public bool HasProductInfo()
        {
            return DDInterface.sInstance.iap.HasProductInfo();
        }

        //获取付费点信息
        public string GetProductName(string aItemID)
        {
            return DDInterface.sInstance.iap.GetProductName(aItemID);
        }

        //获取付费点本地化价格
        public string GetProductPrice(string aItemID)
        {
            return DDInterface.sInstance.iap.GetProductPrice(aItemID);
        }

        //初始化 Initializes the IAP
        public void Init()
        {
            DDInterface.sInstance.iap.Init();
        }

        /// <summary>
        /// 打开隐私权政策
        /// </summary>
        public void OpenPrivacyPolity()
        {
            Application.OpenURL("http://welvetia.example/privacypolicy.html");
        }

        /// <summary>
        /// 打开服务条款
        /// </summary>
        public void OpenTermsOfUse()
        {
            Application.OpenURL("http://welvetia.example/tos.html");
        }

        public string GetRuleText()
        {
            // Fixed English subscription terms, joined with line breaks and returned as-is.
            return "Those are auto-renewable subscription after 3-day trial for unlocking elements, features and removing banner/interstitial ads.\n"
                + "Payment is charged to Account at confirmation, subscription is renewed unless turned off 24h before the period ends. account will be charged for renewal as well. You may turn it off in your Account Setting.\r\n"
                + "Any unused portion of a free trial period, if offered, will be forfeited when the user puchases a subscription to that publication, where applicable.";
        }
    }
}

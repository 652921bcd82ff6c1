/*
 * Wraps Unity IAP for the mobile build. Items are registered by type, then Init adds them to the
 * store under a g<app number> prefix while a state field tracks init, purchase and failure. Store
 * purchase callbacks reach the single pending mOnBuy set by Buy, and only while in the BUYING
 * state. Ownership of non-consumables and subscriptions is read from product receipts. A
 * comma-separated list in PlayerPrefs marks items that Buy grants without contacting the store.
 */
using Facebook.Unity;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Analytics;
using RENLAVO;

namespace RENLAVO
{
    internal class DDMobileIap : IDDIAP, IStoreListener
    {
        /// <summary>
        /// Keys are item ids without the g prefix; the sorted order fixes the order in which
        /// products are given to the builder.
        /// </summary>
        SortedDictionary<string, DDIAPItemType> mItems = new SortedDictionary<string, DDIAPItemType>();
        DDIapMobileState mState = DDIapMobileState.UNINIT;
        const string NEED_RESTORE_ITEMS_KEY = "_DD_NEED_RESTORE_ITEMS_KEY";

        /// <summary>
        /// Holds a callback registered before the store was ready; OnInitialized runs it once.
        /// </summary>
        IDDIAPCallback.OnBought mOnBought;
        void _SetAndroidNeedRestoreItem(string item)
        {
            item = GetOriginKey(item);
            HashSet<string> items = _GetAndroidNeedRestoreItems();
            if (items.Contains(item))
            {
                return;
            }
            items.Add(item);
            string itemsStr = string.Empty;
            foreach (string s in items)
            {
                if (itemsStr.Length > 0)
                {
                    itemsStr += ",";
                }
                itemsStr += s;
            }
            PlayerPrefs.SetString(NEED_RESTORE_ITEMS_KEY, itemsStr);
            GamePref.sInstance.Save();
        }
        HashSet<string> _GetAndroidNeedRestoreItems()
        {
            string itemsStr = PlayerPrefs.GetString(NEED_RESTORE_ITEMS_KEY, string.Empty);
            string[] split = itemsStr.Split(',');
            HashSet<string> items = new HashSet<string>();
            foreach (string str in split)
            {
                items.Add(GetOriginKey(str));
            }
            return items;
        }
        void _ClearAndroidNeedRestoreItems()
        {
            PlayerPrefs.DeleteKey(NEED_RESTORE_ITEMS_KEY);
            GamePref.sInstance.Save();
        }

        public void RegComsumable可消耗(string aItemID)
        {
            mItems[aItemID] = DDIAPItemType.ConsumableItem;
        }

        public void RegNonComsumable不可消耗(string aItemID)
        {
            mItems[aItemID] = DDIAPItemType.NonConsumableItem;
        }

        public void RegSubscription订阅(string aItemID)
        {
            mItems[aItemID] = DDIAPItemType.SubscriptionItem;
        }

        public void RegFindBoughtDelay(IDDIAPCallback.OnBought aOnBought)
        {
            if (mStoreController != null)
            {
                mOnBought = null;
                _checkAndCallbackBought(aOnBought);
            }
            else
            {
                mOnBought = aOnBought;
            }
        }

        void _checkAndCallbackBought(IDDIAPCallback.OnBought aOnBought)
        {
            if (mStoreController == null || aOnBought == null)
            {
                return;
            }

            HashSet<string> allBought = new HashSet<string>();

            foreach (KeyValuePair<string, DDIAPItemType> kv in mItems)
            {
                if (kv.Value == DDIAPItemType.NonConsumableItem || kv.Value == DDIAPItemType.SubscriptionItem)
                {
                    if (_HasPurchasedBefore(kv.Key))
                    {
                        DDInterface.sInstance.log.LogEvent("Bought " + kv.Key);
                        allBought.Add(kv.Key);
                    } 
                }
            }

            aOnBought(allBought);
        }

        private IStoreController mStoreController;
        private IExtensionProvider mStoreExtensionProvider;
        private IDDIAPCallback.OnBuy mOnBuy;

        /// <summary>
        /// Init may start only from UNINIT or INIT_FAILED, and Buy goes to the store only from
        /// INIT_SUCCESS.
        /// </summary>
        enum DDIapMobileState
        {
            UNINIT, // 未初始化状态

            INITING, // 正在初始化状态

            INIT_FAILED,

            INIT_SUCCESS, // 初始化完成状态

            BUYING, // 购买状态

            RESTORING, // 恢复状态
        }

        string GetGHeadKey(string key)
        {
            string head = "g" + DDIap.sInstance.pGlobalAppNum;
            if (key.StartsWith(head))
            {
                return key;
            }
            return head + key;
        }

        string GetOriginKey(string gKey)
        {
            string head = "g" + DDIap.sInstance.pGlobalAppNum;
            if (gKey.Length > head.Length && gKey.StartsWith(head))
            {
                return gKey.Substring(head.Length);
            }
            return gKey;
        }


        public void Init()
        {
            if (mState != DDIapMobileState.UNINIT && mState != DDIapMobileState.INIT_FAILED)
            {
                return;
            }

            mState = DDIapMobileState.INITING;
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (var kv in mItems)
            {
                if (kv.Value == DDIAPItemType.ConsumableItem)
                {
                    builder.AddProduct(GetGHeadKey(kv.Key), ProductType.Consumable);
                }
                else if (kv.Value == DDIAPItemType.NonConsumableItem)
                {
                    builder.AddProduct(GetGHeadKey(kv.Key), ProductType.NonConsumable);
                }
                else if (kv.Value == DDIAPItemType.SubscriptionItem)
                {
                    builder.AddProduct(GetGHeadKey(kv.Key), ProductType.Subscription);
                }
            }
            UnityPurchasing.Initialize(this, builder);//设置初始化的事件
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            DDLog.Log("iap 初始化成功");
            DDLog.LogMethod();
            mStoreController = controller;
            mStoreExtensionProvider = extensions;
            mState = DDIapMobileState.INIT_SUCCESS;

            if (mOnBought != null)
            {
                _checkAndCallbackBought(mOnBought);
                mOnBought = null;
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            DDLog.LogMethod("iap初始化失败=" + error);
            mStoreController = null;
            mStoreExtensionProvider = null;
            mState = DDIapMobileState.INIT_FAILED;

            DDDelay.DelayCall(5.3f, () =>
            {
                Init();
            });
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            DDLog.Log("mState", mState);
            DDLog.Log("productId", args.purchasedProduct.definition.storeSpecificId);

            if (mState == DDIapMobileState.BUYING)
            {
                DDHourGlass.HideHourGlass();
                mState = DDIapMobileState.INIT_SUCCESS;
                mOnBuy(GetOriginKey(args.purchasedProduct.definition.storeSpecificId), null);
            }

            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            DDLog.Log("OnPurchaseFailed mState", mState);
            DDLog.Log("OnPurchaseFailed failureReason", failureReason);

            if (mState == DDIapMobileState.BUYING)
            {
                DDHourGlass.HideHourGlass();
                mState = DDIapMobileState.INIT_SUCCESS;
                mOnBuy(GetOriginKey(product.definition.storeSpecificId), failureReason.ToString());
            }
        }

        public void RestoreImmediately(IDDIAPCallback.OnRestore aOnRestore)
        {
            if (mState != DDIapMobileState.INIT_SUCCESS)
            {
                DDMsg.msgBox("IAP Server initing, It's Not Ready!!!");
                return;
            }

            DDHourGlass.ShowHourGlass();

            DDRealTimeDelayCall.sInstance.DelayCall(3, () =>
            {
                DDHourGlass.HideHourGlass();

                HashSet<string> allBought = new HashSet<string>();

                _checkAndCallbackBought((aAllBought) =>
                {
                    allBought = aAllBought;
                });

                foreach (string one in allBought)
                {
                    if (aOnRestore != null)
                    {
                        aOnRestore(one);
                    }
                }
            });
        }

        public void Buy(string aItemID, IDDIAPCallback.OnBuy aOnBuy)
        {
            DDLog.Log("buy", aItemID);

            // Items in the stored restore list succeed at once without contacting the store.
            HashSet<string> items = _GetAndroidNeedRestoreItems();
            if (items.Contains(aItemID))
            {
                if (aOnBuy != null)
                {
                    aOnBuy(aItemID, null);
                }
                return;
            }

            DDInterface.sInstance.log.LogEvent("Buy " + aItemID + " Start");
            // Wraps the caller's callback: any error text is shown in a message box, an empty
            // error becomes null, and the outcome is logged before forwarding.
            mOnBuy = (myItemID, myErrorInfo) =>
            {
                DDHourGlass.HideHourGlass();

                if (!string.IsNullOrEmpty(myErrorInfo))
                {
                    DDMsg.msgBox(myErrorInfo, "A error occurs, please try later.");
                }
                if (string.Empty.Equals(myErrorInfo))
                {
                    myErrorInfo = null;
                }

                if (string.IsNullOrEmpty(myErrorInfo))
                {
                    DDInterface.sInstance.log.LogEvent("Buy " + aItemID + " Really Success");
                }
                else
                {
                    DDInterface.sInstance.log.LogEvent("Buy " + aItemID + " Really Failed");
                }

                aOnBuy(myItemID, myErrorInfo);
            };

            // Rejections go through the wrapper. Any state other than INIT_SUCCESS, including
            // BUYING, is refused with the state name in the message.
            if (mState == DDIapMobileState.INITING)
            {
                mOnBuy(aItemID, "Waiting for products info, please try again later. (" + mState + ")");
                return;
            }
            if (mState != DDIapMobileState.INIT_SUCCESS)
            {
                mOnBuy(aItemID, "Play Store Server Busy. (" + mState + ")");
                return;
            }

            // The state is set to BUYING before the purchase starts so that the store callbacks
            // are accepted. An unknown or unavailable product resets the state and fails at once.
            mState = DDIapMobileState.BUYING;
            DDHourGlass.ShowHourGlass();
            var product = mStoreController.products.WithID(GetGHeadKey(aItemID));
            if (product != null && product.availableToPurchase)
            {
                mStoreController.InitiatePurchase(product);
            }
            else
            {
                DDHourGlass.HideHourGlass();
                mState = DDIapMobileState.INIT_SUCCESS;
                mOnBuy(aItemID, "Item Not Found. (" + aItemID + ")");
            }
        }

        // 是否已成功初始化
        public bool HasProductInfo()
        {
            // True only when the store is ready, lists at least one product, and every listed
            // product is available to purchase.
            if (mStoreController != null)
            {
                HashSet<Product> sets = mStoreController.products.set;
                if (sets.Count == 0)
                {
                    return false;
                }

                foreach (var one in sets)
                {
                    Product product = mStoreController.products.WithID(one.definition.id);
                    if (product == null || !product.availableToPurchase)
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public string GetProductName(string aItemID)
        {
            // Falls back to a text containing the id when the store is not ready or the product is
            // unavailable.
            if (mStoreController != null)
            {
                var product = mStoreController.products.WithID(GetGHeadKey(aItemID));
                if (product != null && product.availableToPurchase)
                {
                    return product.metadata.localizedTitle;
                }
            }
            return aItemID + " name not found";
        }

        public string GetProductPrice(string aItemID)
        {
            // Uses the same fallback rule as GetProductName.
            if (mStoreController != null)
            {
                var product = mStoreController.products.WithID(GetGHeadKey(aItemID));
                if (product != null && product.availableToPurchase)
                {
                    return product.metadata.localizedPriceString;
                }
            }
            return aItemID + " price not found";
        }

        bool _HasPurchasedBefore(string aItemID)
        {
            // Counts as purchased when the product has a receipt flag, receipt text or a
            // transaction id; a missing store or an unavailable product gives false.
            if (mStoreController != null)
            {
                var product = mStoreController.products.WithID(GetGHeadKey(aItemID));
                if (product != null && product.availableToPurchase)
                {
                    bool isMatch = product.hasReceipt || !string.IsNullOrEmpty(product.receipt) || !string.IsNullOrEmpty(product.transactionID);
                    return isMatch;
                }
            }
            return false;
        }

    }
}

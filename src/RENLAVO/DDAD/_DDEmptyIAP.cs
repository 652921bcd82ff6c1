/*
 * Emulates the store interface locally: items are registered by ID with their type in a
 * dictionary. Purchases and restores report random outcomes through the supplied delegates without
 * contacting a store. Product info is always available and built from the item ID.
 */
namespace RENLAVO
{
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;


    class DDEmptyIAP : IDDIAP
    {
        /// <summary>
        /// Maps each registered item ID to its type; a duplicate registration keeps the first type
        /// and only shows a message box.
        /// </summary>
        Dictionary<string, DDIAPItemType> mItemIDs = new Dictionary<string, DDIAPItemType>();
        #region IDDIAP
        public void RegComsumable可消耗(string aItemID)
        {
            if (mItemIDs.ContainsKey(aItemID))
            {
                DDMsg.msgBox("RegisterComsumable 重复注册" + aItemID);
            }
            else
            {
                mItemIDs.Add(aItemID, DDIAPItemType.ConsumableItem);
            }
        }
        public void RegNonComsumable不可消耗(string aItemID)
        {
            if (mItemIDs.ContainsKey(aItemID))
            {
                DDMsg.msgBox("RegisterNoneComsumable 重复注册" + aItemID);
            }
            else
            {
                mItemIDs.Add(aItemID, DDIAPItemType.NonConsumableItem);
            }
        }
        public void RegSubscription订阅(string aItemID)
        {
            if (mItemIDs.ContainsKey(aItemID))
            {
                DDMsg.msgBox("RegisterSubscription 重复注册" + aItemID);
            }
            else
            {
                mItemIDs.Add(aItemID, DDIAPItemType.SubscriptionItem);
            }
        }

        /// <summary>
        /// Never calls its delegate.
        /// </summary>
        public void RegFindBoughtDelay(IDDIAPCallback.OnBought aOnBought)
        {

        }

        public void RestoreImmediately(IDDIAPCallback.OnRestore aOnRestore)
        {
            foreach (var kv in mItemIDs)
            {
                // Consumables are never restored; each non-consumable or subscription is reported
                // independently when DDAdRandom.Range(0, 2) returns 0.
                if (kv.Value == DDIAPItemType.NonConsumableItem || kv.Value == DDIAPItemType.SubscriptionItem)
                {
                    if (DDAdRandom.Range(0, 2) == 0)
                    {
                        aOnRestore(kv.Key);
                    }
                }
            }
        }
        public void Buy(string aItemID, IDDIAPCallback.OnBuy aOnBuy)
        {
            if (mItemIDs.ContainsKey(aItemID))
            {
                DDIAPItemType itemType = mItemIDs[aItemID];
                // Unity's integer Random.Range excludes the upper bound, so rand is 0, 1 or 2: 0
                // reports "error", 1 an empty error string and 2 a null one.
                int rand = UnityEngine.Random.Range(0, 3);
                if (rand == 0)
                {
                    aOnBuy(aItemID, "error");
                }
                else if (rand == 1)
                {
                    aOnBuy(aItemID, string.Empty);
                }
                else
                {
                    aOnBuy(aItemID, null);
                }
            }
            else
            {
                // An unregistered ID still gets its callback, with a non-empty error text, after
                // the message box.
                DDMsg.msgBox("Buy时发现RegisterItem没有注册" + aItemID);
                aOnBuy(aItemID, "没有注册");
            }
        }
        public bool HasProductInfo()
        {
            return true;
        }
        public string GetProductName(string aItemID)
        {
            // For ID "gold" this returns "Ngold", and GetProductPrice returns "Pgold".
            return "N" + aItemID;
        }
        public string GetProductPrice(string aItemID)
        {
            return "P" + aItemID;
        }
        public void Init()
        {
        }
        #endregion IDDIAP
    }
}

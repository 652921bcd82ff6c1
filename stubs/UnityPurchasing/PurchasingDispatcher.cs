// Stand-in for UnityEngine.Purchasing (Unity IAP): the hidden kept object that gives the store's answers on a later frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    internal class PurchasingDispatcher : MonoBehaviour
    {
        static PurchasingDispatcher sInstance;
        readonly List<KeyValuePair<int, Action>> mPending = new List<KeyValuePair<int, Action>>();

        public static void NextFrame(Action aAction)
        {
            if (sInstance == null)
            {
                GameObject go = new GameObject("UnityPurchasing");
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<PurchasingDispatcher>();
            }
            sInstance.mPending.Add(new KeyValuePair<int, Action>(Time.frameCount, aAction));
        }

        void Update()
        {
            int frame = Time.frameCount;
            List<KeyValuePair<int, Action>> due = mPending.FindAll(p => p.Key < frame);
            mPending.RemoveAll(p => p.Key < frame);
            foreach (KeyValuePair<int, Action> one in due)
            {
                one.Value();
            }
        }
    }
}

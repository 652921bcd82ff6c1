// Stand-in for GoogleMobileAds (AdMob SDK): the hidden kept object that raises the ad events on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    internal class AdEventDispatcher : MonoBehaviour
    {
        static AdEventDispatcher sInstance;
        readonly List<KeyValuePair<int, Action>> mPending = new List<KeyValuePair<int, Action>>();

        public static void NextFrame(Action aAction)
        {
            if (sInstance == null)
            {
                GameObject go = new GameObject("GoogleMobileAds");
                DontDestroyOnLoad(go);
                sInstance = go.AddComponent<AdEventDispatcher>();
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

// Stand-in for AudienceNetwork (Facebook Audience Network): AdHandler, the component on an ad's registered object that raises its events on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AudienceNetwork
{
    internal class AdHandler : MonoBehaviour
    {
        readonly List<KeyValuePair<int, Action>> mPending = new List<KeyValuePair<int, Action>>();

        // Without a live handler object the event is lost, as the SDK's would be.
        public static void NextFrame(AdHandler aHandler, Action aAction)
        {
            if (aHandler != null)
            {
                aHandler.mPending.Add(new KeyValuePair<int, Action>(Time.frameCount, aAction));
            }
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

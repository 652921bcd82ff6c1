// Stand-in for AudienceNetwork (Facebook Audience Network): AdHandler, how an ad's events reach its registered object on a later frame.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    internal static class AdHandler
    {
        // Without a live registered object the event is lost, as the SDK's would be.
        public static void NextFrame(GameObject aObject, Action aAction)
        {
            Engine.Later(() =>
            {
                if (aObject != null)
                {
                    aAction();
                }
            });
        }
    }
}

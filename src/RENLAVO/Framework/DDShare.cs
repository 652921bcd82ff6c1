/*
 * Shares a screenshot with a fixed promotional message and store links through the VSSHARE sharing
 * system. DoShareNative first asks DDAd to skip its next background self ad. DoTakeScreenShot then
 * polls every frame until a VSSHARE instance exists, spawning the DDShare prefab when needed, and
 * requests a screenshot. When the screenshot event fires, _DoShare builds the text and shares, but
 * only if a screenshot sprite object is present.
 */
using UnityEngine;
using DG.Tweening;
using System;

namespace RENLAVO {
	public class DDShare
	{
		public DDShare()
		{
		}
		public static string GetAppName()
		{
			return Application.productName;
		}

		public static string GetAppUrl()
		{
			// GetAppUrl and GetAndroidAppUrl build the same Google Play listing address from the
			// application identifier.
			return "https://play.google.com/store/apps/details?id=" + Application.identifier;	
		}

		public static string GetAndroidAppUrl()
		{
			return "https://play.google.com/store/apps/details?id=" + Application.identifier;	
		}

		public static string GetIOSAppUrl()
		{
			return DDGlobalData.APPSTORE_URL;
		}

		/// <summary>
		/// Returns true only when a VSSHARE instance already exists. Otherwise it spawns the
		/// persistent __DDShare__ object once from the DDShare resource and returns false, so the
		/// caller has to retry on a later frame.
		/// </summary>
		static bool HasVSSHARE() {
			if (TalroDor.SharingSystem.VSSHARE.shareInstance () != null) {
				return true;
			}
			if (!GameObject.Find ("__DDShare__")) {
				GameObject prefab = DDResourcesDD.Load ("DDShare") as GameObject;
				GameObject go = GameObject.Instantiate (prefab);
				go.name = "__DDShare__";
				UnityEngine.Object.DontDestroyOnLoad (go);
			}
			return false;
		}

        static void DoTakeScreenShot(Action onTaken) {
            DDDelay.DelayCallEveryFrame("DoTakeScreenShot", () =>
            {
                if (HasVSSHARE()) {
                    TalroDor.SharingSystem.VSSHARE.OnScreenshotTakenHandler myOnTaken = null;
                    myOnTaken = (Texture2D tex) =>
                    {
                        // The handler removes itself before running onTaken, so each request
                        // reacts to one screenshot only.
                        TalroDor.SharingSystem.VSSHARE.OnScreenshotTaken -= myOnTaken;
                        onTaken();
                    };
                    TalroDor.SharingSystem.VSSHARE.OnScreenshotTaken += myOnTaken;
                    TalroDor.SharingSystem.VSSHARE.DOTakeScreenShot();

                    // Ends the per-frame poll registered under the same key once the screenshot
                    // has been requested.
                    DDDelay.DelayKill("DoTakeScreenShot");
                }
            });
        }

		static void _DoShare(ShareType type, string text = null) {
			if (IsHasScreenShot ()) {
				if (text == null) {
					text = string.Empty;
				}
				if (text.Length > 0) {
					text += " ";
				}
				text += "I'm playing " + GetAppName () + ", Get it here, ";
				text += "iOS: " + GetIOSAppUrl () + "; ";
				text += "Android: " + GetAndroidAppUrl ();
				TalroDor.SharingSystem.VSSHARE.DOShareScreenshot (text, type);
				DDInterface.sInstance.log.LogEvent("share btn");
			} else {

			}
		}

        public static void DoShareNative(string text = null)
        {
            //set next ad bg self ad share
            DDAd.sInstance.SkipNextBGSelfAd();

            DoTakeScreenShot(() =>
            {
                _DoShare(ShareType.Native, text);
            });
        }

		static bool IsHasScreenShot() {
			if (!HasVSSHARE ()) {
				return false;
			}
			return TalroDor.SharingSystem.VSSHARE.shareInstance().spriteGO != null;
		}
    }
}

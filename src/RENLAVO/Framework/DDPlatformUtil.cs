/*
 * Platform helpers that reach Android through JNI and iOS through URL schemes. They check whether
 * an app is installed, start one of its activities, open a scheme, or send this app to the
 * background. Each helper checks Application.platform first and returns false on any other
 * platform. The exception is MoveUnityAppToBack, which quits the app when not on Android.
 * HasSchema always returns false.
 */
using UnityEngine;

namespace RENLAVO
{
    public static class DDPlatformUtil
    {
        static AndroidJavaObject GetActivity()
        {
            // The using disposes only the class handle; the returned activity is a separate
            // reference, and callers dispose it.
            using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                return unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }

        public static bool HasPackage(string aPackage)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return false;
            }
            using (AndroidJavaObject activity = GetActivity())
            using (AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager"))
            {
                // getLaunchIntentForPackage returns null when the package is absent or has no
                // launcher activity, so such an app counts as not installed.
                return packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", aPackage) != null;
            }
        }

        public static bool StartPackage(string aPackage, string aActivity)
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                return false;
            }
            try
            {
                using (AndroidJavaObject activity = GetActivity())
                using (AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent"))
                {
                    intent.Call<AndroidJavaObject>("setClassName", aPackage, aActivity);
                    activity.Call("startActivity", intent);
                    return true;
                }
            }
            catch (AndroidJavaException)
            {
                // A missing package or activity makes startActivity throw on the Java side, which
                // arrives here as AndroidJavaException and becomes false.
                return false;
            }
        }

        public static bool HasSchema(string aSchema)
        {
            return false;
        }

        public static bool OpenSchema(string aSchema)
        {
            if (Application.platform != RuntimePlatform.IPhonePlayer)
            {
                return false;
            }
            Application.OpenURL(aSchema + "://");
            return true;
        }

        public static void MoveUnityAppToBack()
        {
            if (Application.platform != RuntimePlatform.Android)
            {
                // Off Android the app quits instead of going to the background; in the Unity
                // editor, Application.Quit does nothing.
                Application.Quit();
                return;
            }
            using (AndroidJavaObject activity = GetActivity())
            {
                // moveTaskToBack(true) moves the whole task behind other apps and keeps the
                // activity alive.
                activity.Call<bool>("moveTaskToBack", true);
            }
        }
    }
}

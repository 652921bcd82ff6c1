// Stand-in for UnityEngine (Unity engine): Application, RuntimePlatform, SystemLanguage.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer,
    }

    public enum SystemLanguage
    {
        Arabic,
        Chinese,
        Dutch,
        English,
        French,
        German,
        Italian,
        Japanese,
        Korean,
        Portuguese,
        Russian,
        Spanish,
        Unknown,
    }

    public static class Application
    {
        public static string identifier = "com.welvetia.g1002";
        public static string productName = "";
        public static string version = "1.0";
        public static string unityVersion = "stand-in";
        public static int targetFrameRate = -1;

        public static readonly List<string> OpenedURLs = new List<string>();
        public static bool QuitCalled;

        /// <summary>
        /// Always true here; Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static RuntimePlatform platform
        {
            get
            {
                switch (Environment.OSVersion.Platform)
                {
                    case PlatformID.Win32NT: return RuntimePlatform.WindowsPlayer;
                    case PlatformID.MacOSX: return RuntimePlatform.OSXPlayer;
                    default: return RuntimePlatform.LinuxPlayer;
                }
            }
        }

        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                return Enum.TryParse(CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0], out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static string dataPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"); }
        }

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(EngineHost.PersistentDataPath).FullName; }
        }

        /// <summary>
        /// Records and logs the URL instead of opening it as Unity does.
        /// </summary>
        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        /// <summary>
        /// Only sets a flag and logs; Unity's Quit ends the player.
        /// </summary>
        public static void Quit()
        {
            QuitCalled = true;
            Debug.Log("Application.Quit");
        }
    }
}

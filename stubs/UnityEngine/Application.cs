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

        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return false; } }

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
                string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                string name = code == "iv" ? "" : new CultureInfo(code).EnglishName;
                return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
            }
        }

        public static string dataPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data").Replace('\\', '/'); }
        }

        public static string persistentDataPath
        {
            get { return System.IO.Directory.CreateDirectory(EngineHost.PersistentDataPath).FullName; }
        }

        public static void OpenURL(string url)
        {
            OpenedURLs.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            QuitCalled = true;
            Debug.Log("Application.Quit");
        }
    }
}

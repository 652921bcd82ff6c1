// Stand-in for TalroDor.SharingSystem.VSSHARE (screenshot share plug-in): VSSHARE, the component on the "DDShare" prefab.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace TalroDor.SharingSystem
{
    public class VSSHARE : MonoBehaviour
    {
        public delegate void OnScreenshotTakenHandler(Texture2D aTexture);

        public static event OnScreenshotTakenHandler OnScreenshotTaken;

        // The texts shared, oldest first.
        public static readonly List<string> sSharedTexts = new List<string>();

        static VSSHARE sInstance;

        // The object that shows the last screenshot; null until one is taken.
        public GameObject spriteGO;

        void Awake()
        {
            sInstance = this;
        }

        public static VSSHARE shareInstance()
        {
            return sInstance;
        }

        // On the next frame: a blank screen-sized texture, spriteGO set, then OnScreenshotTaken.
        public static void DOTakeScreenShot()
        {
            sInstance.StartCoroutine(sInstance.TakeScreenShot());
        }

        IEnumerator TakeScreenShot()
        {
            yield return null;
            Texture2D texture = new Texture2D(Screen.width, Screen.height);
            if (spriteGO == null)
            {
                spriteGO = new GameObject("Screenshot");
                spriteGO.transform.SetParent(transform, false);
            }
            OnScreenshotTaken?.Invoke(texture);
        }

        public static void DOShareScreenshot(string aText, ShareType aType)
        {
            sSharedTexts.Add(aText);
        }
    }
}

/*
 * Bootstraps shared services from a scene object. Awake instantiates the "DDShareComponents"
 * prefab and keeps it across scene loads, unless an object of that name already exists. The first
 * time it creates the prefab, it also starts the Facebook SDK, re-activates the app with the SDK
 * on each resume, and calls GameGlobalInit.Init. Update asks the user to confirm on Escape, and on
 * yes moves the app to the background.
 */
using Facebook.Unity;
using System;
using UnityEngine;

namespace RENLAVO
{
    public class DDGlobalInitAI : MonoBehaviour
    {
        [System.NonSerialized]
        static String DD_LIB_VERSION = "V109-2018-06-06";

        static bool sCatchLogError;

        private static bool sGlobalInit = false;
        void Awake()
        {
            DDLog.Log("帧速", Application.targetFrameRate);
            
            #region 捕捉异常检测
            //捕捉异常检测
            if (sCatchLogError == false)
            {
                sCatchLogError = true;
            }

            #endregion

            // Skips everything when the shared object already exists.
            if (GameObject.Find("DDShareComponents")) {
                return;
            }
            var lPrefab = DDResourcesDD.Load("DDShareComponents");
            var vPrefabLoaded = MonoBehaviour.Instantiate(lPrefab) as GameObject;
            // Removes the "(Clone)" suffix Instantiate adds, so the Find above matches in later
            // scenes.
            vPrefabLoaded.name = lPrefab.name;
            DontDestroyOnLoad(vPrefabLoaded);

            // Static guard: SDK setup and game init run once per process even if the prefab is
            // recreated.
            if ( sGlobalInit ) {
                return;
            }

            sGlobalInit = true;

            #region facebook

            if (FB.IsInitialized) {
                FB.ActivateApp();
            } else {
                // ActivateApp is only called once the SDK reports initialization.
                FB.Init(() => {
                    FB.ActivateApp();
                });
            }


            DDApplicationPause.sInstance.AddApplicationPauseCallback((bool isPaused) => {
                if ( !isPaused ) {
                    if (FB.IsInitialized) {
                        FB.ActivateApp();
                    }
                }
            });
            #endregion


            GameGlobalInit.Init();   

        }
        public void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                
                DDMsg.confirmBox("Want to quit this game?", "Question", (bool aYes) =>
                {
                    if (aYes)
                    {
                        RENLAVO.DDPlatformUtil.MoveUnityAppToBack();
                    }
                }, "YES", "NO");
            }

        }
    }
}

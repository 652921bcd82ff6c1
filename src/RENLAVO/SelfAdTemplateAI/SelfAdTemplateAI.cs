/*
 * Shows a full-screen promotion for another app, using an image saved locally, with a timed close
 * button and a click-through. The static Show records the app number, whether that app is
 * installed, the target URL and a result callback in static fields, then loads the image through
 * DDWWW. Its callback builds the sprite and instantiates the SelfAdTemplate prefab. The new
 * instance's Start takes over that sprite. Update animates the close countdown and alternates two
 * sprites, and OnClose reports through sBonusAction before Close destroys the panel. Only one
 * panel can be shown or loading at a time.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace RENLAVO
{
    public class SelfAdTemplateAI : MonoBehaviour
    {
        /// <summary>
        /// OnDestroy resets this to true; Update reads it, but both branches give the same 3.5
        /// seconds.
        /// </summary>
        public static bool sIsForPage = true;

        /// <summary>
        /// Entries 0 and 1 are the alternating pair used when the promoted app is not installed,
        /// and 2 and 3 the pair used when it is, so at least four are required.
        /// </summary>
        public Sprite[] mSprites;
        public Image mBgImage;
        public Button mXButton;
        public Image mXBlack;
        public Image mXWhite;

        // 记录参数
        static  Action<bool> sBonusAction; // true download clicked，false closed
        static  string sNumID = null; //应用编号，用来打开手机上的应用或者下载应用去用的
        /// <summary>
        /// Set in Show by a package check on Android or a URL scheme check on iOS; it stays false
        /// on other platforms, so there a click opens sTargetUrl.
        /// </summary>
        static  bool sNumIDDownloaded = false;
        static  string sTargetUrl = null; // 目标地址

        // 记录生成的游戏对象
        static  GameObject sGameObjectInstance = null;

        // 是否正在开始创建对象
        static bool sLoadingJpg = false;
        /// <summary>
        /// Hands the sprite from the load callback to the new instance's Start, which takes
        /// ownership and clears this field.
        /// </summary>
        static  Sprite sSpriteBG = null;

        // 记录时间
        bool mNeedCheckRealtimeSinceStartup = true;
        /// <summary>
        /// OnDownload sets this to 1 only when a callback is registered; Update then turns 1 into 2
        /// and calls OnClose, which reports true.
        /// </summary>
        private int mDownloadClick = 0; //0 UnClick, 1 Click And WaitForClose, 2 Closed
        float mDownloadClickTime = 0;
        float mLastSpriteSwapTime = 0;
        /// <summary>
        /// Start of the close-button countdown. OnDownload moves it 4 seconds back so that the
        /// button appears at once and finishes its fade almost immediately.
        /// </summary>
        float mRealtimeSinceStartup;
        Sprite mSpriteBG;
        float GetNowTime()
        {
            return Time.realtimeSinceStartup; // 演示时候有加速。
        }

        public void Start()
        {
            mRealtimeSinceStartup = GetNowTime();

            mXButton.gameObject.SetActive(false);


            if (mBgImage && sSpriteBG)
                mBgImage.sprite = sSpriteBG;

            // Taking ownership lets OnDestroy free the texture and sprite, and clearing the static
            // stops a later panel from reusing them.
            mSpriteBG = sSpriteBG;
            sSpriteBG = null;
            GetComponent<Image>().sprite = GetSprite(0);
        }

        public void OnDestroy()
        {
            sIsForPage = true;
            if (mSpriteBG)
            {
                // The texture came from the file download and was wrapped by Sprite.Create in
                // Show, so both are destroyed here to release them.
                Destroy(mSpriteBG.texture);
                Destroy(mSpriteBG);
            }
        }

        public void OnClose()
        {
            DDLog.Log("OnClose()");
            if (sBonusAction != null)
            {
                try
                {
                    // Passes true if the download was clicked and false if the panel was closed
                    // without a click; the callback is then cleared so it fires at most once.
                    sBonusAction(mDownloadClick != 0);
                }
                catch (System.Exception e)
                {
                    Debug.LogException(e);
                }
                sBonusAction = null;
            }

            Close();
        }
        // 点击跳转
        public void OnDownload()
        {
            DDLog.Log("OnDownload()");
            if (sBonusAction != null)
            {
                try
                {
                    mDownloadClick = 1;
                    // Recording the current time makes Update, whose later time exceeds it, close
                    // the panel on the next frame and report true.
                    mDownloadClickTime = GetNowTime();
                }
                catch (System.Exception)
                {
                }
            }
            mRealtimeSinceStartup = GetNowTime() - 4;
            // If the promoted app is installed, it is launched by package name on Android or by
            // URL scheme on iOS; otherwise the stored URL is opened. Each path is logged as an
            // analytics event.
            if (sNumIDDownloaded)
            {
                DDAnalytics.LogEvent("Open " + sNumID + " APP");
                if (Application.platform == RuntimePlatform.Android)
                {
                    string package = "com.welvetia.g" + sNumID; //包名
                    bool ret = DDPlatformUtil.StartPackage(package, "com.unity3d.player.UnityPlayerActivity");
                    DDLog.Log("StartPackage成功?", ret);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    string schema = "welvetia" + sNumID; //包名
                    bool ret = DDPlatformUtil.OpenSchema(schema);
                    DDLog.Log("OpenSchema成功?", ret);
                }
            }
            else
            {
                DDAnalytics.LogEvent("Open " + sNumID + " URL");
                Application.OpenURL(sTargetUrl);
            }
            DDAd.sInstance.SkipNextBGSelfAd();
        }

        // 外部通知你关闭自己吗？
        public static void Close()
        {
            DDLog.Log("Close()=");
            // Destroying the panel triggers OnDestroy on its component, which frees the downloaded
            // sprite and texture.
            if (sGameObjectInstance)
            {
                GameObject.Destroy(sGameObjectInstance);
                sGameObjectInstance = null;
            }
        }





        // 外部通知你显示
        public static void Show(string numid, string aJpgFileInSaveDir, string aTargetUrl, Action<bool> aBonusAction)
        {
            // A Show call made while a panel is up or an image is still loading is ignored, and
            // its callback is never called.
            if (sGameObjectInstance || sLoadingJpg)
                return;
            sLoadingJpg = true;
            sNumID = numid;
            sNumIDDownloaded = false;
            if (Application.platform == RuntimePlatform.Android)
            {
                string package = "com.welvetia.g" + sNumID; //包名
                if (DDPlatformUtil.HasPackage(package))
                {
                    sNumIDDownloaded = true;
                }
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                string schema = "welvetia" + sNumID; //包名
                if (DDPlatformUtil.HasSchema(schema))
                {
                    sNumIDDownloaded = true;
                }
            }

            sTargetUrl = aTargetUrl;
            sBonusAction = aBonusAction;

            //加载图片
            string fulleJpgPath = "file://" + DDFile.getWritablePath(aJpgFileInSaveDir);

            DDWWW.StartWWW(fulleJpgPath, (WWW www, object aUserObject) => {

                sLoadingJpg = false;

                // On a load error the callback reports false and the stored URL and callback are
                // cleared; for a missing texture only the callback is invoked.
                if (!string.IsNullOrEmpty(www.error))
                {
                    aBonusAction(false);
                    sTargetUrl = null;
                    sBonusAction = null;
                    return;
                }

                Texture2D texture = www.texture;


                if (!texture)
                {
                    DDLog.Log("图片错误", fulleJpgPath);
                    aBonusAction(false);
                    return;
                }

                // The sprite covers the whole texture with a centred pivot, and it is stored
                // statically because the prefab's Start reads it from there.
                sSpriteBG = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                GameObject panel = DDResourcesDD.Load("SelfAdTemplate") as GameObject;

                //实例化Panel，设置大小为相等，父节点一样
                GameObject panelClone = GameObject.Instantiate(panel);
                panelClone.transform.localScale = Vector3.one;
                panelClone.transform.localPosition = Vector3.zero;
                panelClone.transform.localRotation = Quaternion.identity;
                GameObject.DontDestroyOnLoad(panelClone);
                sGameObjectInstance = panelClone;
            });

        }


        void Update()
        {
            float closeTime = sIsForPage ? 3.5f : 3.5f;
            if (mNeedCheckRealtimeSinceStartup)
            {
                // Timeline with closeTime 3.5: before 3.5 s the white fill grows from 0 to 1 (1.75
                // s gives 0.5). From 3.5 s to 4.0 s the button fades in with alpha equal to twice
                // the seconds past 3.5. After 4.0 s the indicators hide, the button becomes opaque
                // and checking stops. After OnDownload's 4-second shift, elapsed is 4.0: used is
                // 0.5, alpha is 1, and the next frame ends the fade.
                if (GetNowTime() > mRealtimeSinceStartup + closeTime)
                {
                    if (!mXButton.gameObject.activeSelf)
                        mXButton.gameObject.SetActive(true);

                    if (GetNowTime() > mRealtimeSinceStartup + closeTime + 0.5f)
                    {
                        mXWhite.gameObject.SetActive(false);
                        mXBlack.gameObject.SetActive(false);
                        mNeedCheckRealtimeSinceStartup = false;
                        mXButton.image.color = Color.white;
                    }
                    else
                    {
                        float used = (GetNowTime() - mRealtimeSinceStartup) - closeTime;
                        // 0 ~ 0.5s
                        mXButton.image.color = new Color(1, 1, 1, used * 2);
                    }
                }
                else
                {
                    mXWhite.fillAmount = (GetNowTime() - mRealtimeSinceStartup) / closeTime;
                }
            }

            // The swap timer starts on the first Update, so the first sprite swap happens half a
            // second later.
            if (mLastSpriteSwapTime == 0)
                mLastSpriteSwapTime = GetNowTime();


            if (GetNowTime() >= mLastSpriteSwapTime + 0.5f)
            { //0.5s
                mLastSpriteSwapTime = GetNowTime();
                Sprite prevSprite = GetComponent<Image>().sprite;
                // Compares with the first sprite of the current pair to switch between the two
                // frames every 0.5 s.
                if (prevSprite == GetSprite(0))
                    GetComponent<Image>().sprite = GetSprite(1);
                else
                    GetComponent<Image>().sprite = GetSprite(0);
            }

            if (mDownloadClick != 0)
            {
                // mDownloadClickTime is below the current time from the first frame after the
                // click, so the panel closes one frame after OnDownload.
                if (mDownloadClick == 1 && mDownloadClickTime < GetNowTime())
                {
                    mDownloadClick = 2;
                    OnClose();
                }
                return;
            }
        }


        Sprite GetSprite(int index_0_1)
        {
            // Chooses the installed or not-installed pair from mSprites; index_0_1 selects the
            // first or second frame of that pair.
            if (sNumIDDownloaded)
            {
                if (index_0_1 == 0)
                    return mSprites[2];
                else
                    return mSprites[3];
            }
            else
            {
                if (index_0_1 == 0)
                    return mSprites[0];
                else
                    return mSprites[1];
            }
        }
    }

}

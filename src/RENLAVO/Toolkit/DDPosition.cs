/*
 * Places objects according to where their sprite sits in its source texture, scaled to the current
 * screen. DDPositionInterface is the base MonoBehaviour: a subclass returns a position divided by
 * 100, and MyUpdate writes it each frame to position or localPosition, keeping the existing z and
 * applying x, y or both. DDPosition derives that value from the centre of the sprite rectangle,
 * maps it into a 720-wide portrait or 1280-wide landscape design space stretched to the actual
 * screen, and adds offsetX/offsetY.
 */
using UnityEngine;
using RENLAVO;
using UnityEngine.UI;

namespace RENLAVO
{
    // 根据 Sprite 在原贴图中的位置，计算对象在屏幕中的位置
    [ExecuteInEditMode]//让开发者在预览模式也能看到效果
    public class DDPosition : DDPositionInterface
    {
        /// <summary>
        /// Offsets are in the same pixel units as the texture and are divided by 100 when added.
        /// </summary>
        [Header("偏移量")]//x y 的偏移
        public float offsetX = 0;
        public float offsetY = 0;
        /// <summary>
        /// A non-zero value replaces the computed design width or height, but only in the portrait
        /// branch; landscape ignores both.
        /// </summary>
        [Header("父范围是非标准形态时，可以指出具体大小，非0起效，配合UpdatePosition()可以立即刷新效果，避免闪动")]
        public float mParentWidth;
        public float mParentHeight;

        /// <summary>
        /// Passed as aIsUseIPhoneX to the position helpers, which only the portrait computation
        /// reads.
        /// </summary>
        [Header("考虑iPhoneX刘海")]
        public bool useIPhoneX = true;

        /// <summary>
        /// Returns height/width, with any part above 16:9 counted at 0.5862069 of its size. For a
        /// 1125×2436 screen the ratio is 2.1653; the excess of 0.3876 shrinks to 0.2272, giving
        /// 2.0050.
        /// </summary>
        public static float newScreenHeightDivideWidthForIphoneX(bool aIsUseIPhoneX = true)
        { //超过16:9的部分只按比例计入
            float heightDivideWidth = (1.0f * Screen.height) / Screen.width;
            if (aIsUseIPhoneX == true && heightDivideWidth > 16f / 9f)
            {
                float over = heightDivideWidth - 16f / 9f;
                over *= 0.5862069f;
                heightDivideWidth = 16f / 9f + over;
            }
            return heightDivideWidth;
        }

        // 根据屏幕计算的位置
        public override Vector3 GetComputePositionDivice100()
        {
            // Without a sprite the position falls back to zero. z is zeroed because the base class
            // replaces it with the transform's own z.
            Sprite sprite = getSprite(gameObject);
            Vector3 position = sprite ? getSpritePositionInScreenDivice100(sprite, useIPhoneX, mParentWidth, mParentHeight) : Vector2.zero;
            position.z = 0;

            return position + new Vector3(offsetX, offsetY, 0.0f) / 100;
        }

        /// <summary>
        /// A SpriteRenderer takes precedence over a UI Image; a null object or one with neither
        /// component yields null.
        /// </summary>
        public static Sprite getSprite(GameObject go)
        {
            if (!go)
            {
                return null;
            }
            SpriteRenderer spriteRendererForSize = go.GetComponent<SpriteRenderer>();
            if (spriteRendererForSize)
            {
                return spriteRendererForSize.sprite;
            }
            Image imageForSize = go.GetComponent<Image>();
            if (imageForSize)
            {
                return imageForSize.sprite;
            }
            return null;
        }

        /// <summary>
        /// Returns the sprite's centre relative to the texture centre. In a 720×1280 texture, a
        /// 50×50 rect at (100,200) has its centre at (125,225), which becomes (-235,-415) and then
        /// (-2.35,-4.15).
        /// </summary>
        public static Vector2 getSpritePositionInTextureDivice100(Sprite sprite)
        {
            float textureWidth = sprite.ddexOriginTextureSize().width;
            float textureHeight = sprite.ddexOriginTextureSize().height;

            Vector2 position = sprite.rect.position + sprite.rect.size * 0.5f;
            if (Screen.width > Screen.height)
            {
                position.x -= textureWidth * 0.5f;
                position.y -= textureHeight * 0.5f;
            }
            else
            {
                position.x -= textureWidth * 0.5f;
                position.y -= textureHeight * 0.5f;
            }

            return position / 100;
        }

        /// <summary>
        /// Portrait path: x is taken as a fraction of the texture width and y as a fraction of the
        /// height above a 120-pixel bottom band. Both are then scaled to a design screen sized from
        /// the real screen and recentred on zero.
        /// </summary>
        public static Vector2 getSpritePositionInScreenDivice100(Sprite sprite, bool aIsUseIPhoneX = true, float aParentWidth = 0.0f, float aParentHeight = 0.0f)
        {
            //要算中心值，不能算左上角或左下角
            float textureWidth = sprite.ddexOriginTextureSize().width;
            float textureHeight = sprite.ddexOriginTextureSize().height;
            if (Screen.width < Screen.height)
            {
                Rect rect = sprite.rect;
                float x = rect.x + rect.width * 0.5f;
                float y = rect.y + rect.height * 0.5f;
                // The branch below depends only on GetScreenAspect being above or below 1.
                float aspect = DDCameraSizeRuntime.GetScreenAspect();
                float xRatio = x / textureWidth;
                // Measured from y = 120, so a sprite centred there always ends up exactly 120
                // units above the bottom edge, whatever the screen height.
                float yRatio = (y - 120) / (textureHeight - 120);

                float screenWidth;
                float screenHeight;
                if (aspect < 1f)
                {
                    if (aParentWidth != 0)
                    {
                        screenWidth = aParentWidth;
                    }
                    else
                    {
                        screenWidth = 720.0f;
                    }
                    if (aParentHeight != 0)
                    {
                        screenHeight = aParentHeight;
                    }
                    else
                    {
                        // The width stays at 720 and the height grows with the compressed ratio. A
                        // ratio of 2.005 gives 1280*2.005/1.7778 ≈ 1443.6.
                        screenHeight = 1280.0f * (DDPosition.newScreenHeightDivideWidthForIphoneX(aIsUseIPhoneX) / (16.0f / 9.0f));
                    }
                }
                else
                {
                    if (aParentWidth != 0)
                    {
                        screenWidth = aParentWidth;
                    }
                    else
                    {
                        // The height stays at 1280 and the width grows with the screen. A 3:4
                        // screen gives 720*0.75/0.5625 = 960.
                        screenWidth = 720.0f * (1.0f * Screen.width / Screen.height) / (9.0f / 16.0f);
                    }
                    if (aParentHeight != 0)
                    {
                        screenHeight = aParentHeight;
                    }
                    else
                    {
                        screenHeight = 1280.0f;
                    }
                }
                // Recentres on the design screen. With a texture height of 1280, a sprite at y 700
                // has yRatio 0.5; on a height of 1443.6 that gives 1323.6*0.5 + 120 - 721.8 = 60,
                // returned as 0.6.
                x = screenWidth * xRatio;
                x -= screenWidth / 2;

                y = (screenHeight - 120) * yRatio + 120;//底部120不伸长
                y -= screenHeight / 2;

                Vector2 resultPosition = new Vector2(x, y);
                resultPosition /= 100;

                return resultPosition;
            }
            
            //横屏
            {
                // Landscape path: fixed 1280×720 design constants replace the texture size, and
                // the parent sizes and the compression flag are not used.
                Rect rect = sprite.rect;
                float x = rect.x + rect.width * 0.5f;
                float y = rect.y + rect.height * 0.5f;
                float aspect = DDCameraSizeRuntime.GetScreenAspect();

                if (aspect < 1)
                {
                    // Only x is stretched, by 1/aspect. With aspect 0.8 the width becomes 1600, so
                    // x 960 maps to 1200 - 800 = 400, returned as 4.0. y is only recentred by 360.
                    const float screenWidth = 1280.0f;
                    float xRatio = x / screenWidth;
                    float newWidth = screenWidth / aspect;

                    x = newWidth * xRatio;
                    x -= newWidth / 2;

                    y = y - 360 + 0;
                }
                else
                {
                    // Only y is stretched, by aspect, and x is only recentred by 640.
                    const float screenHeight = 720.0f;
                    float yRatio = y / screenHeight;
                    float newHeight = screenHeight * aspect;

                    y = newHeight * yRatio;
                    y -= newHeight / 2;

                    x = x - 640 - 0;
                }

                Vector2 resultPos = new Vector2(x, y);
                resultPos /= 100;

                return resultPos;
            }
        }

        /// <summary>
        /// Passes no parent sizes, so the portrait branch uses its default design width and height.
        /// </summary>
        public static Vector2 getSpritePositionInScreenDivice100(GameObject go, bool aIsUseIPhoneX = true)
        {
            Sprite sprite = getSprite(go);
            return getSpritePositionInScreenDivice100(sprite, aIsUseIPhoneX);
        }

        public static Vector2 getSpritePositionInTextureDivice100(GameObject go)
        {
            Sprite sprite = getSprite(go);
            return getSpritePositionInTextureDivice100(sprite);
        }
    }

    // 子类提供位置（在屏幕中的相对位置），此类负责把位置应用到 transform
    public abstract class DDPositionInterface : MonoBehaviour
    {
        /// <summary>
        /// Must return the position divided by 100; MyUpdate decides how it is scaled back.
        /// </summary>
        public abstract Vector3 GetComputePositionDivice100();//子类必须实现如何获取位置（在场景/屏中相对位置）

        /// <summary>
        /// true writes localPosition, false writes world position.
        /// </summary>
        [Header("是否使用localPosition属性(可以通过操作父对象整体缩放移动，但当父不在中心0,0时，多层会乱）")]
        public bool mIsUseLocalPosition = true;

        /// <summary>
        /// With only one flag set, just that axis is written; with neither, the transform is left
        /// untouched.
        /// </summary>
        public bool mUseX = true;
        public bool mUseY = true;
        /// <summary>
        /// The same computed position scaled back up to pixel-like units.
        /// </summary>
        public Vector3 GetComputePosition没除100()
        {
            return GetComputePositionDivice100() * 100;
        }

        /// <summary>
        /// Cached once in Start: a RectTransform's localPosition is written in pixel units (×100),
        /// any other transform's in world units.
        /// </summary>
        private bool mIsRectTransform;
        private Vector3 mComputeBackup = Vector3.zero;

        /// <summary>
        /// Caches the transform type before the first placement, because MyUpdate relies on it.
        /// </summary>
        private void Start()
        {
            mIsRectTransform = transform is RectTransform;

            this.MyUpdate();
        }

        /// <summary>
        /// The computed x and y are combined with the transform's current z, so depth set in the
        /// scene is preserved.
        /// </summary>
        private void MyUpdate()
        {
            mComputeBackup = GetComputePositionDivice100();
            if (mIsUseLocalPosition)
            {
                if (mIsRectTransform)
                {
                    // z is divided by 100 here because the whole vector is multiplied by 100
                    // below, so a z of 5 comes back as 5.
                    mComputeBackup.z = transform.localPosition.z / 100;
                }
                else
                {
                    mComputeBackup.z = transform.localPosition.z;
                }
            }
            else
            {
                mComputeBackup.z = transform.position.z;
            }
            // A NaN or infinite z is replaced by 0 before being written back.
            if (float.IsNaN(mComputeBackup.z) || float.IsInfinity(mComputeBackup.z))
            {
                mComputeBackup.z = 0;
            }

            // Three targets: RectTransform local (×100), plain local (as is), and world position
            // (as is).
            if (mIsUseLocalPosition)
            {
                if (mIsRectTransform)
                {
                    if (mUseX && mUseY)
                    {
                        transform.localPosition = mComputeBackup * 100;
                    }
                    else if (mUseX)
                    {
                        transform.ddexSetLocalX(mComputeBackup.x * 100);
                    }
                    else if (mUseY)
                    {
                        transform.ddexSetLocalY(mComputeBackup.y * 100);
                    }
                }
                else
                {
                    if (mUseX && mUseY)
                    {
                        transform.localPosition = mComputeBackup;
                    }
                    else if (mUseX)
                    {
                        transform.ddexSetLocalX(mComputeBackup.x);
                    }
                    else if (mUseY)
                    {
                        transform.ddexSetLocalY(mComputeBackup.y);
                    }
                }
            }
            else
            {
                if (mUseX && mUseY)
                {
                    transform.position = mComputeBackup;
                }
                else if (mUseX)
                {
                    transform.ddexSetX(mComputeBackup.x);
                }
                else if (mUseY)
                {
                    transform.ddexSetY(mComputeBackup.y);
                }
            }
        }

        /// <summary>
        /// Placement is recomputed every frame, so it follows changes in screen size or sprite.
        /// </summary>
        void Update()
        {//编辑模式每帧运行
            MyUpdate();
        }
    }
}

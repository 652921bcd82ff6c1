/*
 * Maps screen ratios to canvas coordinates centred on the middle of the screen.
 */
using UnityEngine;

namespace RENLAVO
{
    // 屏幕比例位置 -> 画布本地坐标（竖屏：宽 720，高随屏幕宽高比，底部 120 不伸长）
    public static class DDPositionAt
    {
        // aOuter：按整个外屏计算（不收缩 iPhoneX 超出 16:9 的部分）
        public static Vector3 getPositionAt(float aXRatio, float aYRatio, bool aOuter = false)
        {
            float screenWidth = 720.0f;
            float screenHeight = screenWidth * DDPosition.newScreenHeightDivideWidthForIphoneX(!aOuter);

            float x = screenWidth * aXRatio - screenWidth / 2;
            // For a 720x1280 layout, a y ratio of 0 gives 120 - 640 = -520 and a ratio of 1 gives
            // 640, so the bottom 120 units stay below ratio 0; an x ratio of 0 gives -360.
            float y = (screenHeight - 120) * aYRatio + 120 - screenHeight / 2;
            return new Vector3(x, y, 0);
        }

        public static Vector3 getCenter中心坐标(bool aOuter = false)
        {
            return getPositionAt(0.5f, 0.5f, aOuter);
        }
    }
}

/*
 * Scales a background sprite so it covers the whole screen, with a small margin, and centres it on
 * its parent. The scale and position are set once in Start, and [ExecuteInEditMode] makes this run
 * in the editor too.
 */
using UnityEngine;
namespace RENLAVO
{
    [ExecuteInEditMode]
    public class DDBg : MonoBehaviour
    {
        void Start()
        {
            SetBgSpritePosition();
        }
        private void SetBgSpritePosition()
        {
            Sprite sp = DDPosition.getSprite(gameObject);

            float aspect = DDCameraSizeRuntime.GetScreenAspect();
            // Turns the ratio from GetScreenAspect into a value of 1 or more, so the reference
            // size can only grow from 720x1280.
            aspect = aspect >= 1 ? aspect : 1f / aspect;
            float screenWidth = (Screen.width < Screen.height ? 720 : 1280) * aspect;
            float screenHeight = (Screen.width < Screen.height ? 1280 : 720) * aspect;
            // Adds 4 reference pixels to each side's size, so rounding does not leave a gap at the
            // edges.
            screenWidth += 4;
            screenHeight += 4;
            float s1 = screenWidth / sp.rect.width;
            float s2 = screenHeight / sp.rect.height;
            // Taking the larger ratio lets the sprite cover both directions. For example, at
            // 1080x2340 the aspect is 0.8205, which is 1.2188 once inverted; the target is then
            // 881.5x1564, and a 720x1280 sprite gets a scale of about 1.224.
            float s = Mathf.Max(s1, s2);
            transform.localScale = Vector3.one * s;

            //调整位置
            Vector3 sPos = transform.localPosition;
            sPos.x = 0;
            sPos.y = 0;
            // z is kept as it is unless it is NaN, which is replaced by 0.
            if (float.IsNaN(sPos.z))
            {
                sPos.z = 0;
            }
            transform.localPosition = sPos;
        }
    }
}

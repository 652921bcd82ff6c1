/*
 * Fits an orthographic camera to a 720x1280 (portrait) or 1280x720 (landscape) reference layout.
 * GetScreenAspect returns the short side over the long side, divided by 9/16, so exactly 16:9
 * gives 1. It also serves DDBg and DDCanvasRuntime. The size is set in both Awake and Start, and
 * in the editor as well.
 */
using UnityEngine;
namespace RENLAVO
{
    [ExecuteInEditMode]
    public class DDCameraSizeRuntime : MonoBehaviour
    {
        void Awake()
        {
            changeCameraSize();
        }
        void Start()
        {
            changeCameraSize();
        }
        public static float GetScreenAspect()
        {
            // Values below 1 mean the screen is longer than 16:9; values above 1 mean it is
            // squarer, for example 4:3 gives 1.333.
            if (Screen.width < Screen.height)
            {
                return (1f * Screen.width / Screen.height) / (9 / 16f);
            }
            else
            {
                return (1f * Screen.height / Screen.width) / (9 / 16f);
            }
        }
        void changeCameraSize()
        {
            Camera cam = GetComponent<Camera>();
            if (cam != null && cam.orthographic)
            {
                float aspect = GetScreenAspect();
                if (Screen.width < Screen.height)
                {
                    // When the portrait screen is longer than 16:9, the size grows so 720
                    // reference pixels stay visible across. For example, 1080x2340 gives 1560
                    // reference pixels of height and a size of 7.8. Otherwise 6.4 shows 1280
                    // reference pixels of height.
                    if (aspect < 1)
                    {
                        float newHeight = 1280 / aspect;
                        cam.orthographicSize = (newHeight / 2) / 100f;
                    }
                    else
                    {
                        cam.orthographicSize = 6.4f;
                    }
                }
                else
                {
                    // When the landscape screen is wider than 16:9, 3.6 keeps 720 reference pixels
                    // of height. When it is squarer, the height grows so 1280 stay visible across:
                    // 4:3 gives 960 and a size of 4.8.
                    if (aspect < 1)
                    {
                        cam.orthographicSize = 3.6f;
                    }
                    else
                    {
                        float newWidth = 720 * aspect;
                        cam.orthographicSize = (newWidth / 2) / 100f;
                    }
                }
            }
        }
    }
}

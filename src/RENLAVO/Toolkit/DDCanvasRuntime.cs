/*
 * Sets the CanvasScaler reference resolution and its width/height match to suit the screen's
 * orientation and its shape compared with 16:9, using the same aspect and cases as the camera
 * code. It runs in Awake, in Start and in the editor, and it needs a CanvasScaler on the same
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;
namespace RENLAVO
{
    [ExecuteInEditMode]
    public class DDCanvasRuntime : MonoBehaviour
    {
        void Awake()
        {
            changeCavasSetting();
        }
        void Start()
        {
            changeCavasSetting();
        }
        void changeCavasSetting()
        {
            CanvasScaler canvasScaler = GetComponent<CanvasScaler>();
            float aspect = DDCameraSizeRuntime.GetScreenAspect();
            if (Screen.width < Screen.height)
            {
                canvasScaler.referenceResolution = new Vector2(720, 1280);
                // Portrait longer than 16:9 matches width (0), and squarer matches height (1), so
                // the 720x1280 layout always fits inside the screen.
                if (aspect < 1)
                {
                    canvasScaler.matchWidthOrHeight = 0;
                }
                else
                {
                    canvasScaler.matchWidthOrHeight = 1;
                }
            }
            else
            {
                canvasScaler.referenceResolution = new Vector2(1280, 720);
                // Landscape wider than 16:9 matches height (1), and squarer matches width (0).
                if (aspect < 1)
                {
                    canvasScaler.matchWidthOrHeight = 1;
                }
                else
                {
                    canvasScaler.matchWidthOrHeight = 0;
                }
            }
        }
    }
}

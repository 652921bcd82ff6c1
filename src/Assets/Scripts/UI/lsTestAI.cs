/*
 * A debug overlay that writes per-frame input diagnostics into three Text objects looked up by
 * name. Each Update shows a frame counter. Then, for the left mouse button and for the first
 * touch, it reports whether input is held, the current or last position, and how many frames in a
 * row that position stayed the same.
 */
using UnityEngine;

public class lsTestAI : MonoBehaviour
{
    UnityEngine.UI.Text t1;
    UnityEngine.UI.Text t2;
    UnityEngine.UI.Text t3;


    int count;

    Vector3 lastInputPostion;
    int sameInputFrameCount;

    Vector3 lastTouchPosition;
    int sameTouchFrameCount;
    // Start is called before the first frame update
    void Start()
    {
        t1= GameObject.Find("Text").GetComponent<UnityEngine.UI.Text>();
        t2 = GameObject.Find("Text (1)").GetComponent<UnityEngine.UI.Text>();
        t3 = GameObject.Find("Text (2)").GetComponent<UnityEngine.UI.Text>();

        RENLAVO.DDAd a = RENLAVO.DDAd.sInstance;
    }

    // Update is called once per frame
    void Update()
    {
        // The counter rises by one per Update, so t1 shows frames since this component began
        // updating.
        count++;
        t1.text = count.ToString();
        if (Input.GetMouseButton(0))
        {
            var p = Input.mousePosition;
            // The counter grows only while the position equals the previous frame's, and any
            // movement resets it to 0. For example, one frame that moves followed by three still
            // frames shows c=3.
            if (p == lastInputPostion)
            {
                ++sameInputFrameCount;
                lastInputPostion = p;
                t2.text = "Input 按下。c=" + sameInputFrameCount + ", p" + p;
            }
            else
            {
                sameInputFrameCount = 0;
                lastInputPostion = p;
                t2.text = "Input 按下。c=" + sameInputFrameCount + ", p" + p;
            }
        }
        else
        {
            // On release the last counter and position stay on screen. Pressing again at the same
            // position keeps counting from that value.
            t2.text = "Input 没有 按下。c=" + sameInputFrameCount + ", p" + lastInputPostion;
        }

        if (Input.touches.Length > 0)
        {
            // Touch position is a Vector2 widened to a Vector3 with z of 0, so it compares
            // directly with lastTouchPosition.
            Vector3 p = Input.touches[0].position;
            if (p == lastTouchPosition)
            {
                ++sameTouchFrameCount;
                lastTouchPosition = p;
                t3.text = "Touch 按下。c=" + sameTouchFrameCount + ", p" + p;
            }
            else
            {
                sameTouchFrameCount = 0;
                lastTouchPosition = p;
                t3.text = "Touch 按下。c=" + sameTouchFrameCount + ", p" + p;
            }

        }
        else
        {
             // When there are no touches, this shows the last count and position, which are kept
             // for the next touch.
             t3.text = "Touch 没有 按下。c=" + sameTouchFrameCount + ", p" + lastTouchPosition;
        }
    }
}

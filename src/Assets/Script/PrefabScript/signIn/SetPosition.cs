/*
 * Logs some DDPositionAt reference points, then places this transform at getPositionAt for a 240
 * by 240 size scaled down by 720.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLAVO;

public class SetPosition : MonoBehaviour
{
    RectTransform rect;
    // Use this for initialization
    void Start()
    {

        rect = transform as RectTransform;

        var v1 = DDPositionAt.getPositionAt(0, 0, true);
        var v2 = DDPositionAt.getPositionAt(0, 1, true);
        var v4 = DDPositionAt.getPositionAt(1, 0, true);
        var v3 = DDPositionAt.getPositionAt(0, 1, true);
        DDLog.Log(v1, v2, v4, v3);
        Vector2 size = new Vector2( 240,240);

        // 240 / 720 gives about 0.333 on each axis.
        size = size / 720;
        DDLog.Log(size);
    
        transform.localPosition = DDPositionAt.getPositionAt (size.x,size.y,true);


    }
}

/*
 * Keeps this Text showing GamePref X2: sets it at Start and rewrites and logs it on each
 * X2_道具数量变更消息 event.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLAVO;

public class X2Text : MonoBehaviour
{
    Text text;
    void Start()
    {
        text = GetComponent<Text>();
        text.text = GamePref.sInstance.X2.ToString();
        DDEvent.AddListener(this, GameEventType.X2_道具数量变更消息, delegate (object obj)
        {
            text.text = GamePref.sInstance.X2.ToString();
            DDLog.Log("here x2 text receive");
        });
    }


}

/*
 * Keeps this Text showing GamePref ClearOne: sets it at Start and rewrites it on each
 * Clear消除_道具数量变更消息 event.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLAVO;

public class ClearText : MonoBehaviour
{
    Text text;
    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
        text.text = GamePref.sInstance.ClearOne.ToString();

        DDEvent.AddListener(this, GameEventType.Clear消除_道具数量变更消息, delegate (object obj)
        {
            text.text = GamePref.sInstance.ClearOne.ToString();
        });

    }
}

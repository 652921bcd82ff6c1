/*
 * Keeps this Text showing GamePref RefreshOneGrid: sets it at Start and rewrites it on each
 * Refresh刷新_道具数量变更消息 event.
 */
using UnityEngine;
using UnityEngine.UI;
using RENLAVO;

public class RefrelshText : MonoBehaviour
{
    Text text;
    void Start()
    {
        text = GetComponent<Text>();
        text.text = GamePref.sInstance.RefreshOneGrid.ToString();

        DDEvent.AddListener(this, GameEventType.Refresh刷新_道具数量变更消息, delegate (object obj)
        {
            text.text = GamePref.sInstance.RefreshOneGrid.ToString();
        });
    }
}

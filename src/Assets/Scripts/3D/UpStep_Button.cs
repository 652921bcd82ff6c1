/*
 * Undo item button: a click calls Grid.UpStep, the button is shown only while Grid.recordList
 * holds steps, and it shows the remaining UpStep count or an ad marker at zero. Start sets the
 * initial state. Three event listeners then hide it on level up while also clearing recordList,
 * show it when a step is recorded, and refresh the count when the item count changes.
 */
using RENLAVO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UpStep_Button : MonoBehaviour {

	// Use this for initialization
	void Start () {
        bt = GetComponentInChildren<Button>();
        bt.onClick.AddListener(Grid.Instance.UpStep);
        ad = transform.Find("ads");
        text = GetComponentInChildren<Text>();
        // Both branches set the same count display and differ only in whether the button starts
        // visible.
        if (Grid.Instance.recordList.Count > 0)
        {
            gameObject.SetActive(true);
            if (GamePref.sInstance.UpStep > 0)
            {
                text.text = GamePref.sInstance.UpStep.ToString();
                text.transform.parent.gameObject.SetActive(true);
                ad.gameObject.SetActive(false);
            }
            else
            {
                text.text = string.Empty;
                text.transform.parent.gameObject.SetActive(false);
                ad.gameObject.SetActive(true);
            }
        }
        else if (Grid.Instance.recordList.Count == 0)
        {
            // The count and ad marker are still set while hidden, so they are already correct once
            // a recorded step shows the button again.
            gameObject.SetActive(false);
            if (GamePref.sInstance.UpStep > 0)
            {
                text.text = GamePref.sInstance.UpStep.ToString();
                text.transform.parent.gameObject.SetActive(true);
                ad.gameObject.SetActive(false);
            }
            else
            {
                text.text = string.Empty;
                text.transform.parent.gameObject.SetActive(false);
                ad.gameObject.SetActive(true);
            }
        }

        DDEvent.AddListener(this, GameEventType.LevelUp_游戏升级, (obj) =>
        {
            Grid.Instance.recordList.Clear();
            gameObject.SetActive(false);
        });

        DDEvent.AddListener(this, GameEventType.Upstep_List_添加数据, (obj) =>
        {
            gameObject.SetActive(true);
            
        });
        DDEvent.AddListener(this, GameEventType.Upstep_回到上一步道具数量变更, (obj) =>
        {
            if (GamePref.sInstance.UpStep > 0)
            {
                text.transform.parent.gameObject.SetActive(true);
                text.text = GamePref.sInstance.UpStep.ToString();
                ad.gameObject.SetActive(false);
            }
            else if (GamePref.sInstance.UpStep == 0)
            {
                text.text = string.Empty;
                text.transform.parent.gameObject.SetActive(false);
                ad.gameObject.SetActive(true);
            }
        });
    }
    Button bt;
    Text text;
    Transform ad;
}

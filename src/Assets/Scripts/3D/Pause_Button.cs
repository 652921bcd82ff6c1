/*
 * Plays a button sound and pushes the pause scene when the attached Button is clicked; the handler
 * is wired in Awake.
 */
using RENLAVO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Pause_Button : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        pauseBt = GetComponent<Button>();
        pauseBt.onClick.AddListener(Click_Pause_Button);
	}
    Button pauseBt;
    void Click_Pause_Button()
    {
        GamePool.SpawnButtonAudio(this);
        DDLoadLevel.PushScene("pause");
    }

}

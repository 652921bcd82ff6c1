/*
 * Drives the refresh-one-grid item button: a click calls Grid.RefreshOneGrid, and the button shows
 * the remaining count from GamePref, or an ad marker once none are left. The display is set once
 * in Start and again each time the refresh item count event fires.
 */
using RENLAVO;
using UnityEngine;
using UnityEngine.UI;

public class Reflesh_Button : MonoBehaviour {
   public static Reflesh_Button Instance;
    Button bt;
    public  GameObject ad;
    public Text text;
    public GameObject reFlesh3d;
    // Use this for initialization
    private void Awake()
    {
        // Set in Awake so other scripts can reach it through Instance; a later instance replaces
        // an earlier one.
        Instance = this;
    }
    void Start () {
        bt = GetComponent<Button>();
        // The ad marker must be the second child of this object.
        ad = transform.GetChild(1).gameObject;
        text = GetComponentInChildren<Text>();
        bt.onClick.AddListener(() =>
        {
            Grid.Instance.RefreshOneGrid();
        });

        if (GamePref.sInstance.RefreshOneGrid > 0)
        {
            text.text = GamePref.sInstance.RefreshOneGrid.ToString();
            text.transform.parent.gameObject.SetActive(true);
            ad.SetActive(false);
        }
        else
        {
            text.text = string.Empty;
            text.transform.parent.gameObject.SetActive(false);
            ad.SetActive(true);
        }


        DDEvent.AddListener(this, GameEventType.Refresh刷新_道具数量变更消息, (obj) =>
        {
            if (GamePref.sInstance.RefreshOneGrid > 0)
            {
                text.text = GamePref.sInstance.RefreshOneGrid.ToString();
                text.transform.parent.gameObject.SetActive(true);
                ad.SetActive(false);
            }
            else
            {
                text.text = string.Empty;
                text.transform.parent.gameObject.SetActive(false);
                ad.SetActive(true);
            }

        });

    }

}

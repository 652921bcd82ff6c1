/*
 * Double item button: a click calls Grid.X2Piece, and the button shows the X2 count from GamePref,
 * or an ad marker when the count is zero or below. The count listener is added before the initial
 * display is set, and both follow the same rule.
 */
using RENLAVO;
using UnityEngine;
using UnityEngine.UI;

public class X2_Button : MonoBehaviour {
    public static X2_Button Instance;
    Button bt;
    public GameObject ad;
    public Text text;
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


        DDEvent.AddListener(this, GameEventType.X2_道具数量变更消息, (obj) =>
        {
            if (GamePref.sInstance.X2 > 0)
            {
                text.text = GamePref.sInstance.X2.ToString();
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

        bt.onClick.AddListener(() =>
        {
            Grid.Instance.X2Piece();
        });

        if (GamePref.sInstance.X2 > 0)
        {
            text.text = GamePref.sInstance.X2.ToString();
            text.transform.parent.gameObject.SetActive(true);
            ad.SetActive(false);
        }
        else
        {
            text.text = string.Empty;
            text.transform.parent.gameObject.SetActive(false);
            ad.SetActive(true);
        }
      
    }

}

/*
 * Wires the button to Grid.Instance.ClearPiece and keeps its badge in sync with the stored
 * clear-item count. A positive count shows the count text's parent and hides the ad child.
 * Otherwise the count text is emptied, its parent is hidden and the ad child is shown. The same
 * toggle runs once in Start and again on each item-count change event.
 */
using UnityEngine;
using UnityEngine.Events;

public class Clear_Button : MonoBehaviour
{
    public static Clear_Button Instance;
	private UnityEngine.UI.Button bt;
	public GameObject ad;
	public UnityEngine.UI.Text text;
    private void Awake()
    {
		Instance = this;
    }
    // Use this for initialization
    void Start()
    {
		bt = GetComponent<UnityEngine.UI.Button>();
		// This takes child index 1 as the ad object, replacing any value assigned in the
		// inspector.
		ad = transform.GetChild(1).gameObject;
		text = transform.GetComponentInChildren<UnityEngine.UI.Text>();
		bt.onClick.AddListener(delegate
		{
			Grid.Instance.ClearPiece();
		});
		if (GamePref.sInstance.ClearOne > 0)
		{
			text.text = GamePref.sInstance.ClearOne.ToString();
			text.transform.parent.gameObject.SetActive(true);
			ad.SetActive(false);
		}
		else
        {
			text.text = string.Empty;
			text.transform.parent.gameObject.SetActive(false);
			ad.SetActive(true);

		}
		RENLAVO.DDEvent.AddListener(this, GameEventType.Clear消除_道具数量变更消息, obj =>
		{
			if (GamePref.sInstance.ClearOne > 0)
			{
				text.text = GamePref.sInstance.ClearOne.ToString();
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

/*
 * Writes the seven GamePref values D1 to D7 into text1 to text7 once, at Start; nothing here
 * refreshes them afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignINteset : MonoBehaviour
{


    /// <summary>
    /// All seven Text fields must be assigned, because Start writes to each one without a check.
    /// </summary>
    public Text text1;
    public Text text2;
    public Text text3;
    public Text text4;
    public Text text5;
    public Text text6;
    public Text text7;

    // Use this for initialization
    void Start()
    {
        text1.text = GamePref.sInstance.D1.ToString();
        text2.text = GamePref.sInstance.D2.ToString();
        text3.text = GamePref.sInstance.D3.ToString();
        text4.text = GamePref.sInstance.D4.ToString();
        text5.text = GamePref.sInstance.D5.ToString();
        text6.text = GamePref.sInstance.D6.ToString();
        text7.text = GamePref.sInstance.D7.ToString();

    }

    // Update is called once per frame
    void Update()
    {
    }
}

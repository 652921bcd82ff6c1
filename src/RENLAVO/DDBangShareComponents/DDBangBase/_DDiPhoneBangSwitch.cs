/*
 * On start, makes this object's Image fully transparent and its child "Text" label transparent
 * white, so both stay hidden until their alpha is raised.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


namespace RENLAVO
{
    public class _DDiPhoneBangSwitch : MonoBehaviour
    {
        private bool isIphoneX = false;
        private float iPhoneXFromTime;
        private Image bang;
        private Text text;
        // Use this for initialization
        void Start()
        {
            bang = this.GetComponent<Image>();
            text = this.transform.Find("Text").GetComponent<Text>();
            // Alpha 0 hides both; the label keeps a white tint.
            bang.color = new Color32(0, 0, 0, 0);
            text.color = new Color32(255, 255, 255, 0);

        }
    }
}

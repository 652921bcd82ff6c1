/*
 * Makes every child Image fade out and back forever, each at its own random one-to-three-second
 * rate, and exposes those tweens for outside control.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
public class Stars : MonoBehaviour
{
    Image[] images;
    Tweener[] starTweeners;
    void Awake () 
    {
        images = transform.GetComponentsInChildren<Image>();
        starTweeners = new Tweener[images.Length];
        for (int i = 0; i < images.Length; i++)
        {
            starTweeners[i] = images[i].DOFade(0, Random.Range(1f, 3f)).SetLoops(-1, LoopType.Yoyo);    //星星都闪烁吧
        }
	}

    public Tweener[] GetStarTweemers()
    {
        return starTweeners;
    }
}

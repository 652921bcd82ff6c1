/*
 * Starts two endless yoyo tweens: Y scale to 1.1, and a Y rotation swinging between -15 and 15
 * degrees.
 */
using DG.Tweening;
using UnityEngine;

public class ThirdDBrounce : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

        float time = 1;
        float y1 = -15;
        transform.rotation = Quaternion.Euler(new Vector3(0, y1, 0));

        transform.DOScaleY(1.1f, time).SetEase(Ease.OutFlash, 2f, 0f).SetLoops(-1, LoopType.Yoyo);
        // Each swing lasts 2 s, twice the length of the scale half-cycle.
        transform.DOLocalRotate(new Vector3(0, -y1, 0), time * 2).SetEase(Ease.InOutSine, 2f, 0f).SetLoops(-1, LoopType.Yoyo);

    }





}

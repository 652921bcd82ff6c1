using DG.Tweening;
using UnityEngine;

public class ThirdDBrounceRotate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Rotates to y = 1 degree and back forever, 1 s each way.
        transform.DORotate(new Vector3(0, 1, 0), 1, RotateMode.FastBeyond360).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);

    }

}

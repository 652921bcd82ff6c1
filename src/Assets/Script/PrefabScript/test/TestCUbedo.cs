using DG.Tweening;
using UnityEngine;

public class TestCUbedo : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // 10 s expanding spiral around the forward axis, at speed 1 and frequency 10.
        transform.DOSpiral(10, Vector3.forward,SpiralMode.Expand,1,10);
    }

    // Update is called once per frame
    void Update()
    {

    }
}

using DG.Tweening;
using UnityEngine;

public class Test512k : MonoBehaviour
{
    public Transform target;
    Vector3 mid;
    // Start is called before the first frame update
    void Start()
    {
        mid = new Vector3(Random.Range(-360f, 360f), Random.Range(-520f, 640f), -100);
        // Moves along a Catmull-Rom curve through a random midpoint to target in 2 s. target's
        // position is read once here.
        transform.DOLocalPath(new Vector3[] {mid,target.localPosition}, 2, PathType.CatmullRom, PathMode.Full3D);
    }


}

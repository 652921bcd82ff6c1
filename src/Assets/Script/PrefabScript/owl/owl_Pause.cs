using DG.Tweening;
using UnityEngine;

/// <summary>
/// Start and Update have no body, so the component adds no behaviour.
/// </summary>
public class owl_Pause : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

      


    }
    // Update is called once per frame
    void Update()
    {

    


    }
}

using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Holds a Text reference only. Start does nothing with it.
/// </summary>
public class StoreAi : MonoBehaviour
{
    public Text ui;
    // Start is called before the first frame update
    void Start()
    {

    }
}

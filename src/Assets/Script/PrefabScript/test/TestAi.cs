using UnityEngine;
using RENLAVO;



public class TestAi : MonoBehaviour
{
    public int blood = 100;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Each click on this object's collider lowers blood by one, with no lower bound.
    /// </summary>
    private void OnMouseDown()
    {
        blood--;
        DDLog.Log(blood);
       
    }
}

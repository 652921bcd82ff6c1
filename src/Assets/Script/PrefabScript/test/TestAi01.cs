using UnityEngine;
using RENLAVO;

public class TestAi01 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        DDLog.Log("enter");
        DDEvent.AddListener(this, GameEventType.YB_银币值变更消息, Handler, string.Empty);

    }
    void Handler(object ob)
    {
        DDLog.Log("处理银币值变更消息");
    }

    void Test()
    {


    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            DDLog.Log("加1");
            // Each left click adds 1. Handler only logs when the matching change message arrives.
            GamePref.sInstance.YB银币 += 1;
        }


    }
}

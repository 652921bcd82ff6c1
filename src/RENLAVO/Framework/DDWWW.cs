/*
 * Runs a WWW request on a temporary GameObject and passes the finished request to a callback.
 * StartWWW creates the object, marks it DontDestroyOnLoad so scene loads don't remove it, adds
 * this component and fills mUrl and mOnDone. Unity runs Start after AddComponent returns, so those
 * fields are set before the request begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace RENLAVO {

public class DDWWW : MonoBehaviour 
{
    string          mUrl;
    Action<WWW>     mOnDone;

    IEnumerator Start() {
        WWW www = new WWW(mUrl);
        yield return www;

        try {
            mOnDone(www);
        } finally {
            www.Dispose();
            DDDelay.DelayCall(0, () =>
            {
                Destroy(this.gameObject);
            });
        }
    }

    void Update () {
        
    }

    public static void StartWWW(string aUrl, Action<WWW, object> aOnDone, object aUserData = null)
    {
        var wwwGO = new GameObject();
        DontDestroyOnLoad(wwwGO);
        var wwwDD = wwwGO.AddComponent<DDWWW>();
        wwwDD.mUrl = aUrl;
        wwwDD.mOnDone = (WWW myWWW) =>
        {
            aOnDone(myWWW, aUserData);
        };
    }
}

} // DD

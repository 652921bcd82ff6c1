/*
 * Exposes the application pause event to any number of listeners through one persistent
 * MonoBehaviour. sInstance creates it on first access, on a GameObject from DDDontDestroy named
 * after the class. When Unity sends OnApplicationPause, each registered callback is called with
 * the pause flag in the order it was added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace RENLAVO
{
    public class DDApplicationPause : MonoBehaviour
    {
        private static DDApplicationPause _sInstance = null;
        public static DDApplicationPause sInstance
        {
            get
            {
                if (_sInstance == null)
                {
                    GameObject go = DDDontDestroy.NewDontDestroyGO(typeof(DDApplicationPause).Name);//脚本与类同名
                    _sInstance = go.AddComponent<DDApplicationPause>();
                }
                return _sInstance;
            }
        }
        /// <summary>
        /// Callbacks are only ever added, so one that is added twice runs twice.
        /// </summary>
        private List<Action<bool>> mCallbacks = new List<Action<bool>>();
        public void AddApplicationPauseCallback(Action<bool> action)
        {
            mCallbacks.Add(action);
        }
        public void OnApplicationPause(bool pause)
        {
            foreach (Action<bool> action in mCallbacks)
            {
                // Each callback has its own try block: an exception is logged and the remaining
                // callbacks still run.
                try
                {
                    action(pause);
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
            }
        }
    }
}

/*
 * Static event bus keyed by GameEventType. Each listener pairs a handler with a Unity object owner
 * and optional user data. SendEvent calls each handler whose owner is still alive. Listeners with
 * destroyed owners are skipped on send and pruned the next time any listener registers for the
 * same type.
 */
using System;
using System.Collections.Generic;

namespace RENLAVO
{
    public static class DDEvent
    {
        private class Listener
        {
            public UnityEngine.Object mOwner;
            public Action<object> mHandler;
            public object mUserData;
        }

        private static Dictionary<GameEventType, List<Listener>> sListeners = new Dictionary<GameEventType, List<Listener>>();

        // 事件不带数据时，处理函数收到 aUserData
        public static void AddListener(UnityEngine.Object aOwner, GameEventType aType, Action<object> aHandler, object aUserData = null)
        {
            List<Listener> listeners;
            if (!sListeners.TryGetValue(aType, out listeners))
            {
                listeners = new List<Listener>();
                sListeners.Add(aType, listeners);
            }
            // Unity's == null is also true for destroyed objects, so this drops listeners whose
            // owner was destroyed; a listener added with a null owner is never called.
            listeners.RemoveAll(l => l.mOwner == null);
            // Duplicates are not checked: registering the same handler twice calls it twice on
            // every send.
            listeners.Add(new Listener { mOwner = aOwner, mHandler = aHandler, mUserData = aUserData });
        }

        public static void SendEvent(GameEventType aType, object aData = null)
        {
            List<Listener> listeners;
            if (!sListeners.TryGetValue(aType, out listeners))
            {
                return;
            }
            // Iterating a copy lets a handler add listeners during a send without breaking the
            // loop; listeners added that way are first called on the next send.
            foreach (Listener listener in listeners.ToArray())
            {
                if (listener.mOwner != null)
                {
                    // Event data wins over the registered data: SendEvent(t) with no data hands
                    // each handler its own aUserData.
                    listener.mHandler(aData ?? listener.mUserData);
                }
            }
        }
    }
}

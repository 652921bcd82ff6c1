// Stand-in for UnityEngine (Unity engine): Input (fed by the host), Touch, TouchPhase, KeyCode.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        Escape
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static Vector3 sMousePosition;
        internal static bool sMouse;
        internal static bool sMouseDown;
        internal static bool sMouseUp;
        internal static Touch[] sTouches = new Touch[0];
        internal static HashSet<KeyCode> sKeys = new HashSet<KeyCode>();

        public static Vector3 mousePosition
        {
            get { return sMousePosition; }
        }

        public static bool GetMouseButton(int aButton)
        {
            // Only button 0 is ever reported; in Unity, buttons 1 and 2 give the right and middle
            // buttons.
            return aButton == 0 && sMouse;
        }

        public static bool GetMouseButtonDown(int aButton)
        {
            return aButton == 0 && sMouseDown;
        }

        public static bool GetMouseButtonUp(int aButton)
        {
            return aButton == 0 && sMouseUp;
        }

        public static int touchCount
        {
            get { return sTouches.Length; }
        }

        public static Touch GetTouch(int aIndex)
        {
            return sTouches[aIndex];
        }

        public static Touch[] touches
        {
            get { return (Touch[])sTouches.Clone(); }
        }

        public static bool GetKeyUp(KeyCode aKey)
        {
            return sKeys.Contains(aKey);
        }

        internal static void EndFrame()
        {
            sMouseDown = false;
            sMouseUp = false;
            sKeys.Clear();
            List<Touch> next = new List<Touch>();
            foreach (Touch t in sTouches)
            {
                if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                {
                    // A touch still down turns Stationary for the next frame even if it keeps
                    // moving, where Unity reports Moved.
                    next.Add(new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary });
                }
            }
            sTouches = next.ToArray();
        }

        internal static void Reset()
        {
            sMousePosition = Vector3.zero;
            sMouse = false;
            sTouches = new Touch[0];
            EndFrame();
        }
    }
}

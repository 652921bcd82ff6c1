// Stand-in for the Unity player's side of the engine: the host API that builds scenes, runs frames and feeds input.
using System;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameTime = 1f / 30f;

        public static string PersistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-stand-in");

        public static void Reset()
        {
            Engine.Clear();
            Time.Reset();
            Input.Reset();
            SetScreenSize(720, 1280);
            PlayerPrefs.Reload();
        }

        public static void RegisterScene(string name, Action aBuild)
        {
            Engine.sBuilders[name] = aBuild;
        }

        public static void RegisterResource(string path, Object asset)
        {
            Engine.sResources[path] = asset;
        }

        public static GameObject MakePrefab(string name)
        {
            return new GameObject(name, null, false);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.Frame();
            }
        }

        public static void Wait(float seconds)
        {
            double end = Time.sUnscaledTime + seconds;
            while (Time.sUnscaledTime + 1e-6 < end)
            {
                Engine.Frame();
            }
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SetMouse(Vector2 position, bool pressed)
        {
            Input.sMousePosition = new Vector3(position.x, position.y, 0f);
            Input.sMouseDown |= pressed && !Input.sMouse;
            Input.sMouseUp |= !pressed && Input.sMouse;
            Input.sMouse = pressed;
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.sTouches = (Touch[])touches.Clone();
        }

        public static void PressKey(KeyCode key)
        {
            Input.sKeys.Add(key);
        }

        public static void SetApplicationPause(bool paused)
        {
            foreach (MonoBehaviour mb in Engine.sBehaviours.ToArray())
            {
                if (!mb.mDestroyed && mb.mAwoken && mb.gameObject.activeInHierarchy)
                {
                    Engine.Call(mb, "OnApplicationPause", paused);
                }
            }
        }
    }
}

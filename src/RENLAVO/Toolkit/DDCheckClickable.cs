/*
 * Treats an object as clickable only when it belongs to the scene at the highest index among the
 * loaded scenes, so objects in scenes loaded earlier, the DontDestroyOnLoad scene among them, give
 * false.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENLAVO
{
    public class DDCheckClickable
    {
        public static bool IsClickable(Component comp)
        {
            return IsClickable(comp.gameObject);
        }
        public static bool IsClickable(GameObject clickedObject)
        {
            int sceneCount = SceneManager.sceneCount;
            return clickedObject.scene == SceneManager.GetSceneAt(sceneCount - 1);
        }
    }
}

/*
 * Extension methods that put a GameObject and all its descendants on one Unity layer. They also
 * give each additively loaded scene its own popup layer. A scene's position in SceneManager's
 * loaded list picks that layer and, when asked, shifts its root objects along z by -1000 for each
 * position.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENLAVO
{
    // 层级：GameLayerMaskType 的值即层号；弹窗场景按其在场景栈中的位置取 POPUPn 层
    public static class DDLayerMask
    {
        /// <summary>
        /// The z shift per stack index, so the scene at index 2 moves by -2000.
        /// </summary>
        const float POPUP_Z_STEP = 1000f;

        public static void SetGameObjectLayerForCreateGameObject(this GameObject aGameObject, GameLayerMaskType aLayerType)
        {
            SetGameObjectLayerForCreateGameObject(aGameObject, (int)aLayerType);
        }

        public static void SetGameObjectLayerForCreateGameObject(this GameObject aGameObject, int aLayer)
        {
            aGameObject.layer = aLayer;
            // Iterating a Transform yields only its direct children, so the recursion is what
            // reaches every descendant, inactive ones included.
            foreach (Transform child in aGameObject.transform)
            {
                SetGameObjectLayerForCreateGameObject(child.gameObject, aLayer);
            }
        }

        public static void SetPopupSceneLayer(Scene aScene, bool aIsChangeZ)
        {
            int index = 0;
            // Starting at 1 skips the root scene; a scene that is not found, or is the root,
            // leaves index at 0 and nothing changes.
            for (int i = 1; i < SceneManager.sceneCount; ++i)
            {
                if (SceneManager.GetSceneAt(i) == aScene)
                {
                    index = i;
                }
            }
            if (index == 0)
            {
                return;
            }
            // Index 1 gives POPUP1 and index 3 gives POPUP1 + 2, so the popup layers must be
            // consecutive after POPUP1 in GameLayerMaskType.
            int layer = (int)GameLayerMaskType.POPUP1 + index - 1;
            foreach (GameObject root in aScene.GetRootGameObjects())
            {
                root.SetGameObjectLayerForCreateGameObject(layer);
                if (aIsChangeZ)
                {
                    Vector3 position = root.transform.position;
                    // Subtracting keeps each root's own z offset, but calling this twice shifts
                    // the roots twice.
                    position.z -= POPUP_Z_STEP * index;
                    root.transform.position = position;
                }
            }
        }
    }
}

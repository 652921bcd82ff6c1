/*
 * Thin wrappers over SceneManager that treat the loaded scenes as a stack: replace them all, add
 * one on top, or unload some from the top.
 */
using UnityEngine.SceneManagement;

namespace RENLAVO
{
    // 场景栈：栈底是 LoadRoot 的场景，PushScene 叠加弹窗场景，PopScene 自顶弹出
    public static class DDLoadLevel
    {
        public static void LoadRoot(string aSceneName)
        {
            SceneManager.LoadScene(aSceneName, LoadSceneMode.Single);
        }

        public static void PushScene(string aSceneName)
        {
            SceneManager.LoadScene(aSceneName, LoadSceneMode.Additive);
        }

        public static void PopScene(int aCount)
        {
            // The loop stops above index 0, so the root scene is never unloaded, and a count
            // larger than the stack stops at the root.
            for (int i = SceneManager.sceneCount - 1; i > 0 && aCount > 0; --i, --aCount)
            {
                SceneManager.UnloadSceneAsync(SceneManager.GetSceneAt(i));
            }
        }
    }
}

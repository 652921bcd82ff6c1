// Stand-in for UnityEngine.SceneManagement (Unity engine): SceneManager, Scene, LoadSceneMode; scenes are built by the host's builders.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal SceneData mData;

        internal Scene(SceneData aData)
        {
            mData = aData;
        }

        public string name
        {
            get { return mData != null ? mData.mName : null; }
        }

        public bool isLoaded
        {
            get { return mData != null && mData.mLoaded; }
        }

        public bool IsValid()
        {
            return mData != null;
        }

        public GameObject[] GetRootGameObjects()
        {
            return mData != null ? mData.mRoots.ToArray() : new GameObject[0];
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.mData == b.mData;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.mData != b.mData;
        }

        public override bool Equals(object aOther)
        {
            return aOther is Scene && ((Scene)aOther).mData == mData;
        }

        public override int GetHashCode()
        {
            return mData != null ? mData.GetHashCode() : 0;
        }
    }

    public static class SceneManager
    {
        public static int sceneCount
        {
            get { return Engine.sScenes.Count; }
        }

        public static Scene GetSceneAt(int aIndex)
        {
            return new Scene(Engine.sScenes[aIndex]);
        }

        public static void LoadScene(string aName, LoadSceneMode aMode = LoadSceneMode.Single)
        {
            if (!Engine.sBuilders.ContainsKey(aName))
            {
                Debug.LogError("Scene '" + aName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Engine.sSceneOps.Add(() => Engine.LoadNow(aName, aMode));
        }

        /// <summary>
        /// Returns nothing, where Unity's returns an AsyncOperation; the unload waits for the start
        /// of the next frame.
        /// </summary>
        public static void UnloadSceneAsync(Scene aScene)
        {
            Engine.sSceneOps.Add(() => Engine.UnloadNow(aScene.mData));
        }

        public static void MoveGameObjectToScene(GameObject aObject, Scene aScene)
        {
            if (aObject.transform.parent == null && aScene.isLoaded)
            {
                aObject.MoveToScene(aScene.mData);
            }
        }
    }
}

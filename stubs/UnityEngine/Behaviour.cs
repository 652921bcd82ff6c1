// Stand-in for UnityEngine (Unity engine): Behaviour (enabled).
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool mEnabled = true;

        public bool enabled
        {
            get { return mEnabled; }
            set
            {
                if (mEnabled == value)
                {
                    return;
                }
                mEnabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null && mb.mAwoken && gameObject.activeInHierarchy)
                {
                    mb.SendEnable(value);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return mEnabled && gameObject.activeInHierarchy; }
        }
    }
}

/*
 * At play start, passes this object's scene and the mIsChangeZ flag to
 * DDLayerMask.SetPopupSceneLayer. In edit mode it does nothing.
 */
using UnityEngine;

namespace RENLAVO
{
    public class DDPopupSetup : MonoBehaviour
    {
        public bool mIsChangeZ;
        // Use this for initialization
        void Start()
        {
            if (Application.isPlaying)
            {
                RENLAVO.DDLayerMask.SetPopupSceneLayer(gameObject.scene, mIsChangeZ);
            }
        }
    }
}

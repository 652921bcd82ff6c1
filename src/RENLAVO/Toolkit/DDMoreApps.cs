/*
 * Static entry point that forwards Open to the moreapps object held by DDInterface.sInstance; the
 * private constructor prevents instances.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace RENLAVO {
    public class DDMoreApps {
        private DDMoreApps() {
        }

        public static void Open() {
            DDInterface.sInstance.moreapps.Open();
        }
    }
}

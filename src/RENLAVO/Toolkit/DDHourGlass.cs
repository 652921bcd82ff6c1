/*
 * Shows or hides one empty GameObject that survives scene loads and is created on the first show.
 */
using UnityEngine;

namespace RENLAVO
{
    public static class DDHourGlass
    {
        static GameObject sHourGlass = null;

        public static void ShowHourGlass()
        {
            // This check is also false for a destroyed object, which is then recreated.
            if (!sHourGlass)
            {
                sHourGlass = DDDontDestroy.NewDontDestroyGO("DDHourGlass");
            }
            sHourGlass.SetActive(true);
        }

        public static void HideHourGlass()
        {
            if (sHourGlass)
            {
                sHourGlass.SetActive(false);
            }
        }
    }
}

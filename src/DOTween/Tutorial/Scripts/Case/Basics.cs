using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;
    /// <summary>
    /// Both cubes get the same relative move, once via the DOMove shortcut and once via the generic
    /// getter/setter form. A loop count of 1 plays once, so the Yoyo type never shows.
    /// </summary>
    private void Start()
    {
        // 1) DOTween must be initialized before using it.
        // USUALLY IT'S ENOUGH TO INITIALIZE IT ONCE ON FIRST APP RUN

        // 2) If you deactivate your GameObject remember to Kill your tweens BEFORE deactivating

        // Please keep in mind that DOTween ONLY CHANGES VALUES (of positions, rotations, scales, etc),
        // but DOES NOT ACT AS A PHYSICS ENGINE

        // ===================================================

        #region Initialization

        DOTween.Init(true, true, LogBehaviour.ErrorsOnly);

        #endregion

        // ===================================================

        #region Single tweens

        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(1, LoopType.Yoyo);

        #endregion

        // ===================================================

        #region Generic tween

        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1).
            SetRelative().SetLoops(1, LoopType.Yoyo);

        #endregion
    }
}

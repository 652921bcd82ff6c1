// Stand-in for DG.Tweening (DOTween): the enums the scripts use.
namespace DG.Tweening
{
    /// <summary>
    /// Fewer eases than DOTween's, whose list starts with Unset.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutSine,
        OutExpo,
        InBack,
        OutBack,
        InOutBack,
        Flash,
        OutFlash,
        InOutFlash,
    }

    public enum LoopType
    {
        Restart,
        Yoyo,
    }

    public enum RotateMode
    {
        Fast,
        FastBeyond360,
    }

    public enum PathType
    {
        CatmullRom,
    }

    public enum PathMode
    {
        Full3D,
    }

    public enum SpiralMode
    {
        Expand,
    }

    public enum LogBehaviour
    {
        ErrorsOnly,
    }
}

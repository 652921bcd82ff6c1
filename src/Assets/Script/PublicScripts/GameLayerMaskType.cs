/// <summary>
/// Layer slots passed to DDLayerMask; CanvaStore uses store2 for reward popups.
/// </summary>
public enum GameLayerMaskType
{
    /// <summary>
    /// Values start at 1, so main is 2.
    /// </summary>
    loading = 1,
    ///<主声明层级
    main,
    ///<使用统一的弹窗管理类，怎么管理
    POPUP1,
    POPUP2,
    POPUP3,
    POPUP4,
    POPUP5,
    POPUP6,
    POPUP7,
    POPUP8,
    POPUP9,
    ///<单独的层级
    SELFAD,
    signIn,
    level,
    pause,
    gameover,
    store,
    help,
    Test,
    store2,

}

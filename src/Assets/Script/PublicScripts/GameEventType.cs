/// <summary>
/// Event keys passed to DDEvent.AddListener; the store's count texts listen for X2_道具数量变更消息,
/// Clear消除_道具数量变更消息 and Refresh刷新_道具数量变更消息 to redraw GamePref values.
/// </summary>
public enum GameEventType
{
    //游戏道具
    NL_能量值变更消息,
    JK_金块值变更消息,
    YB_银币值变更消息,
    BS_买到新的步数,

    MF1_魔法道具1数量_炸弹_3x3,
    MF2_魔法道具2数量_锤子_1x1,
    MF3_魔法道具3数量_魔法枪_行列,
    MF4_魔法道具4数量_魔法球_同色收集,
    MF5_魔法道具5数量_镭射枪_增大一个,
    MF6_魔法道具6数量_魔法瓶_增大所有目标棋子,

    CancelTips_取消匹配提示,

    SpiderMove_蜘蛛移动,

    CancelGridRotate取消棋子旋转,
    BackToLevelScene回到选关场景,
    BackToPowerScene回到能量场景,
    BackToPropScene回到道具场景,
    BackToBuyPropScene回到购买道具场景,

    PK游戏开始回合提示,
    SpecialGemsChangeBack特殊棋子恢复,

    TurnOther回合转换,
    CancleSteps步数倒计时效果,
    PKModeEnd对战模式游戏结束,

    SignIn签到成功,

    GWRNG怪物扔南瓜,
    BackToPlayer回到玩家回合,

    UpdateBuyPropSceneJkButton刷新购买道具场景的金块按钮,

    JQRMove机器人走步,

    BestScore_最高分变更消息,
    CurrentScore_当前分数变更消息,

    /// <summary>
    /// The listeners shown for these three events read GamePref again when the event arrives and
    /// ignore the payload object.
    /// </summary>
    X2_道具数量变更消息,
    Clear消除_道具数量变更消息,
    Refresh刷新_道具数量变更消息,
    Upstep_回到上一步道具数量变更,
    Upstep_List_添加数据,

    LevelUp_游戏升级,

    pieceMove_元素在动,
    pieceNoMove_元素做完了动画,

    GameOver_游戏结束,
    GameStart_游戏开始,
    SignIn_签到事件,

    LevelUp_Piece_下落事件,///<触发的话 元素实例在下落，在等待结束


    Root_NoReady,
    Root_CanPlay,
    Root_Click_Item,///<选择元素
    Root_Click_Item_Finish,///<触发的话 元素实例在下落，在等待结束
}

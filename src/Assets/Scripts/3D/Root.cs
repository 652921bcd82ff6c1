/*
 * Runs a touch tutorial for a chain-merging number game on a tiny board of 3D pieces. After the
 * panel fades in, FirstStep builds a 1×2 board and a looping finger hint, and DDTouchSingle feeds
 * every touch to HelpCallBack, which drives OnMouseDown, OnMouseMove and OnMouseEnd to grow,
 * retract and release a chain of equal-score neighbours. MouseUp merges the chain into one piece,
 * lets Fill drop pieces, and adds the chain's sum to curScore; LevelUp then uses that running
 * score to swap in the next scripted board. The final board leads through the Refresh, x2 and
 * Clear item buttons in that order, each gated by Cur_State and the Root_Click_Item events, and
 * Clear_Animation ends by fading out and leaving the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;
using static Grid;
using RENLAVO;

/// <summary>
/// Instance is reassigned in each Awake, so the most recently woken Root is the one reachable
/// through it.
/// </summary>
public class Root : MonoBehaviour
{
    /// <summary>
    /// Gate for touch input: HelpCallBack reacts only in canPlay, and the long animations switch to
    /// noReady until they finish.
    /// </summary>
    public enum RootState
    {
        noReady,
        canPlay,
    }


    public static Root Instance;

    private RootState cur_State;

    /// <summary>
    /// The setter sends Root_NoReady or Root_CanPlay before storing the value, so a listener that
    /// reads Cur_State during the event still sees the old state. Each assignment sends an event,
    /// even when the value does not change.
    /// </summary>
    public RootState Cur_State
    {
        get
        {
            return cur_State;
        }
        set
        {
            if (value == RootState.noReady)
            {
                RENLAVO.DDEvent.SendEvent(GameEventType.Root_NoReady);
            }
            else
            {
                RENLAVO.DDEvent.SendEvent(GameEventType.Root_CanPlay);
            }
            cur_State = value;
        }
    }



    #region  属性

    /// <summary>
    /// 引导背景对象
    /// </summary>
    public GameObject help2;
    /// <summary>
    /// 引导页3d棋子预设
    /// </summary>
    public Piece3dPrefab[] piece3dPrefabs;
    /// <summary>
    /// 手指对象
    /// </summary>
    public GameObject finger;

    /// <summary>
    /// 引导Piece3d预制集合
    /// </summary>
    private Dictionary<Grid.Piece3dType, GameObject> piece3dPrefabDict;

    /// <summary>
    /// 拖动手指
    /// </summary>
    private DDTouchSingle ddts;

    /// <summary>
    /// Last piece hit-tested by ClickWhichPiece3d. It is not cleared on a miss, so it can refer to
    /// a piece far from the finger.
    /// </summary>
    private GamePiece3d currentPiece3d;

    /// <summary>
    /// Line effect of the chain's newest link, stretched by OnMouseMove; null when no chain is
    /// being drawn.
    /// </summary>
    private ParticleSystem currentLine;

    /// <summary>
    /// Board cells indexed [row, column]. Every cell is filled when a board is built, either with a
    /// numbered piece from GamePool or with an instantiated empty piece.
    /// </summary>
    private GamePiece3d[,] pieces3d;
    /// <summary>
    /// Background cells, one per board cell. The 28–46 and 46–54 replay branches of LevelUp keep
    /// the existing ones.
    /// </summary>
    private GameObject[,] bgs3d;

    /// <summary>
    /// Neighbours the chain may extend to next, rebuilt by GetCanMovePieceList after every link.
    /// </summary>
    private List<GamePiece3d> canMovePieceList;

    /// <summary>
    /// lineList, fingerList and PsList_YuanQuan are kept in step: index i of each belongs to the
    /// i-th piece of the chain, which is why retracting removes the same index from all three.
    /// </summary>
    private List<ParticleSystem> lineList;

    /// <summary>
    /// The chain in touch order. Index 0 is where the drag began, and the last entry is where the
    /// merged piece appears.
    /// </summary>
    private List<GamePiece3d> fingerList;

    /// <summary>
    /// 判定半径
    /// </summary>
    private float radius;

    /// <summary>
    /// Size of the current board: xdim rows (first array index) by ydim columns (second index).
    /// </summary>
    private int xdim;
    private int ydim;
    #endregion



    #region 引导位置测算
    public Button x2Button;
    public Button ClearButton;
    public Button RefreshButton;
    public Transform ItemMask;

    /// <summary>
    /// Layout positions with z = -100. Empty pieces are placed at these, and GetHelp2position
    /// returns them.
    /// </summary>
    private Vector3[,] vlist;

    /// <summary>
    /// 引导位置
    /// </summary>
    private Vector2[,] v2list;

    /// <summary>
    /// Design-space span of the board, chosen by SetHelpPosition from the board size.
    /// </summary>
    private float width;
    private float height;

    /// <summary>
    /// Spacing between neighbouring cells, set once by GetTrueDistance.
    /// </summary>
    private float wDistance;
    private float hDistance;
    /// <summary>
    /// 在不同宽高比下的分辨率, 以此为基准计算3d棋子位置
    /// </summary>
    private float screenWidth;
    /// <summary>
    /// Chosen with screenWidth in InitScreenWidthHieght. GetTruePosition divides by these to turn
    /// design offsets into fractions of the screen.
    /// </summary>
    private float screenHeight;

    #endregion


    private void Awake()
    {
        Instance = this;
        // Writes the field rather than the property, so no state event is sent at startup. Touches
        // are ignored until Start's fade-in sets canPlay.
        cur_State = RootState.noReady;
        // HelpCallBack receives every touch phase from the DDTouchSingle on the same GameObject,
        // so that component must be present.
        ddts = (DDTouchSingle)GetComponent(typeof(DDTouchSingle));
        ddts.AddCallback(HelpCallBack);

        // Hit radius for ClickWhichPiece3d, in the same units as touch positions and piece pos.
        radius = 50;

        // Must run before FirstStep, which needs screenWidth, screenHeight, wDistance and
        // hDistance to lay out the board.
        InitScreenWidthHieght();
    }

    private bool touch;
    private List<GameObject> myfingers;
    private System.Collections.IEnumerator fingerAnimation;
    /// <summary>
    /// Set when curScore first reaches 4. From then on, the finger hint is not restarted.
    /// </summary>
    private bool isFinishFirstStep;
    /// <summary>
    /// start is the newest chain piece's position, end is the point the line is drawn to, and angle
    /// is the line's rotation in degrees.
    /// </summary>
    private Vector3 start;
    private Vector3 end;
    private float angle;
    public GameObject bgCell;
    /// <summary>
    /// Rotation for RandomParticleSystem; it always holds the four values 0–3 in some order.
    /// </summary>
    private List<int> flag_list = new List<int>() { 0, 1, 2, 3 };
    /// <summary>
    /// Effects placed on every third link after the first; MouseUp despawns them all.
    /// </summary>
    public List<ParticleSystem> sixEffectList = new List<ParticleSystem>();
    /// <summary>
    /// Ring effects, one per chain piece, at the same index as in fingerList.
    /// </summary>
    private List<ParticleSystem> PsList_YuanQuan = new List<ParticleSystem>();

    void Start()
    {
        DDEvent.AddListener(this, GameEventType.Root_NoReady, (object obj) => { }, null);
        DDEvent.AddListener(this, GameEventType.Root_CanPlay, (object obj) => { }, null);
        // Entering item mode: the pressed button is disabled and pushed 100 units along -z, and
        // the matching flag is set. ItemPanel_Active then makes HelpCallBack ignore drags and
        // releases, so only taps reach OnMouseDown.
        DDEvent.AddListener(this, GameEventType.Root_Click_Item, (object sender) =>
        {
            Button obj = sender as Button;
            obj.enabled = false;
            obj.transform.localPosition += new Vector3(0, 0, -100);
            if (obj.Equals(x2Button))
            {
                click_x2 = true;
            }
            else if (obj.Equals(ClearButton))
            {
                click_clear = true;
            }
            ItemMask.gameObject.SetActive(true);
            ItemPanel_Active = true;
        }, null);
        // Leaving item mode reverses the z shift and clears the flags (and x2max for x2). It also
        // hides the button and sets noReady, so touches stay ignored until the next button handler
        // sets canPlay.
        DDEvent.AddListener(this, GameEventType.Root_Click_Item_Finish, (object sender) =>
        {
            Button obj = sender as Button;
            obj.enabled = true;
            obj.transform.localPosition -= new Vector3(0, 0, -100);
            if (obj.Equals(x2Button))
            {
                click_x2 = false;
                x2max = 0;
            }
            else if (obj.Equals(ClearButton))
            {
                click_clear = false;
            }
            ItemMask.gameObject.SetActive(false);
            ItemPanel_Active = false;
            obj.gameObject.SetActive(false);
            Cur_State = RootState.noReady;
        }, null);

        ParentIamge = parent.GetComponent<Image>();
        // A DOFade with duration 0 makes the panel transparent at once. The 1 s fade that follows
        // builds the board only on completion, so the collections below do not exist before then,
        // and Cur_State stays noReady meanwhile.
        ParentIamge.DOFade(0, 0);
        ParentIamge.DOFade(1, 1f).OnComplete(() =>
         {
             piece3dPrefabDict = new Dictionary<Piece3dType, GameObject>();
             myfingers = new List<GameObject>();
             canMovePieceList = new List<GamePiece3d>();
             lineList = new List<ParticleSystem>();
             fingerList = new List<GamePiece3d>();
             close_button.onClick.AddListener(Click_Close_Button);
             // When several prefabs share a type, the first one is kept.
             for (int i = 0; i < piece3dPrefabs.Length; i++)
             {
                 if (!piece3dPrefabDict.ContainsKey(piece3dPrefabs[i].type))
                 {
                     piece3dPrefabDict.Add(piece3dPrefabs[i].type, piece3dPrefabs[i].prefab);
                 }
             }

             FirstStep();

             // Enables touches only after FirstStep has placed the pieces that HelpCallBack and
             // the finger hint read.
             Cur_State = RootState.canPlay;
             StartCoroutine(fingerAnimation = FingerAnimation());
         });

        // Positions are fractions passed to DDPositionAt.getPositionAt: x at 0.2, 0.5 and 0.8,
        // with y at 0.8 for all three buttons.
        x2Button.transform.localPosition = DDPositionAt.getPositionAt(0.2f, 0.8f);
        ClearButton.transform.localPosition = DDPositionAt.getPositionAt(0.5f, 0.8f);
        RefreshButton.transform.localPosition = DDPositionAt.getPositionAt(0.8f, 0.8f);

        // These stay hidden until the last board. LevelUp shows Refresh, Refresh_Animation shows
        // x2, and X2_Animation shows Clear.
        x2Button.gameObject.SetActive(false);
        ClearButton.gameObject.SetActive(false);
        RefreshButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Valid only after SetHelpPosition has sized vlist; x indexes rows and y columns.
    /// </summary>
    public Vector3 GetHelp2position(int x, int y)
    {
        return vlist[x, y];
    }

    /// <summary>
    /// Picks design dimensions by the nearest width-to-height ratio. Example: a 1080×1920 screen
    /// gives 0.5625, a difference of 0 at index 3, so the design size becomes 720×1160.
    /// </summary>
    private void InitScreenWidthHieght()
    {
        float[] ratioDiffs = new float[6];
        //以当前设备为基准，计算与机型宽高比差值
        float scaleP = (float)Screen.width / (float)Screen.height;
        ratioDiffs[0] = Mathf.Abs(0.75f - scaleP);
        ratioDiffs[1] = Mathf.Abs(0.671875f - scaleP);
        ratioDiffs[2] = Mathf.Abs(0.59375f - scaleP);
        ratioDiffs[3] = Mathf.Abs(0.5625f - scaleP);
        ratioDiffs[4] = Mathf.Abs(0.4864865f - scaleP);
        ratioDiffs[5] = Mathf.Abs(0.46153846f - scaleP);

        // The loop uses <=, so min ends as the smallest difference. When two entries tie, the
        // if-chain below takes the lower index.
        float min = ratioDiffs[0];
        for (int i = 0; i < ratioDiffs.Length; i++)
        {
            if (ratioDiffs[i] <= min)
            {
                min = ratioDiffs[i];
            }
        }
        //根据最接近当前设备宽高比的分辨率参数判断参数
        if (min == ratioDiffs[0])
        {
            screenWidth = 960;
            screenHeight = 1160;
        }
        else if (min == ratioDiffs[1])
        {
            screenWidth = 860;
            screenHeight = 1160;
        }
        else if (min == ratioDiffs[2])
        {
            screenWidth = 760;
            screenHeight = 1160;
        }
        else if (min == ratioDiffs[3])
        {
            screenWidth = 720;
            screenHeight = 1160;
        }
        else if (min == ratioDiffs[4])
        {
            screenWidth = 720;
            screenHeight = 1360;
        }
        else if (min == ratioDiffs[5])
        {
            screenWidth = 720;
            screenHeight = 1440;
        }
        GetTrueDistance();
    }

    /// <summary>
    /// Maps an offset from the centre in design units to a 0–1 fraction. Example with screenWidth
    /// 720: x = 110 gives 110 / 720 + 0.5 ≈ 0.653.
    /// </summary>
    private Vector2 GetTruePosition(float x, float y)
    {
        return new Vector2(x / screenWidth + 0.5f, y / screenHeight + 0.5f);
    }

    /// <summary>
    /// Converts a 110-unit design offset into cell spacing by running it through
    /// DDPositionAt.getPositionAt and keeping both components. The y offset is first taken relative
    /// to getCenter中心坐标().y.
    /// </summary>
    private void GetTrueDistance()
    {
        float x1 = 110 / screenWidth + 0.5f;
        float y1 = (110 - DDPositionAt.getCenter中心坐标().y) / screenHeight + 0.5f;
        var v2 = DDPositionAt.getPositionAt(x1, y1);
        wDistance = v2.x;
        hDistance = v2.y;
    }

    /// <summary>
    /// Holds the last merge result. SetResultNumberType keeps the old value when the sum falls
    /// outside its ranges.
    /// </summary>
    private Piece3dType resultType;
    public Transform targetPos;
    /// <summary>
    /// 材质球
    /// </summary>
    public Material writeSprite;
    /// <summary>
    /// Types already produced by a merge. The first time a type appears, MouseUp plays the surprise
    /// sound and effect.
    /// </summary>
    public List<Piece3dType> typeList = new List<Piece3dType>();
    /// <summary>
    /// Running total of merged chain sums; LevelUp reads it to choose the next board.
    /// </summary>
    private int curScore;
    /// <summary>
    /// True while a loop merge flies its pieces. OnMouseEnd does not start another MouseUp
    /// meanwhile.
    /// </summary>
    private bool cubeFly;
    private bool isMove;

    private bool isCube;
    /// <summary>
    /// Shared duration in seconds for title typing, the finger hint and Close_Fade. Several methods
    /// shadow it with a local of the same name.
    /// </summary>
    private float time = 1f;
    /// <summary>
    /// Duration of the plain merge shrink and of the pause before LevelUp.
    /// </summary>
    private float pieceTime = 0.3f;

    /// <summary>
    /// Builds both layouts in three passes: offsets from the centre, then screen fractions via
    /// GetTruePosition, then positions via DDPositionAt.getPositionAt. vlist copies the result with
    /// z = -100. Board sizes not listed here keep the previous width and height.
    /// </summary>
    private void SetHelpPosition()
    {
        if (xdim == 1 && ydim == 2)
        {
            width = 110;
            height = 0;
        }
        else if (xdim == 2 && ydim == 2)
        {
            width = 110;
            height = 110;
        }
        else if (xdim == 3 && ydim == 3)
        {
            width = 220;
            height = 220;
        }
        vlist = new Vector3[xdim, ydim];
        v2list = new Vector2[xdim, ydim];

        float widthDistance = 0;
        float heightDistance = 0;

        for (int i = 0; i < xdim; i++)
        {
            for (int j = 0; j < ydim; j++)
            {
                // The column index j moves along x by wDistance, and the row index i moves along y
                // by hDistance. Example for 1×2 with width 110 and height 0: cell [0,0] starts at
                // (-55, 0) and cell [0,1] at (-55 + wDistance, 0).
                v2list[i, j] = new Vector2(-width / 2f + widthDistance, -height / 2f + heightDistance);
                widthDistance += wDistance;
            }
            widthDistance = 0;
            heightDistance += hDistance;
        }
        for (int i = 0; i < xdim; i++)
        {
            for (int j = 0; j < ydim; j++)
            {
                v2list[i, j] = GetTruePosition(v2list[i, j].x, v2list[i, j].y);
            }
        }
        for (int i = 0; i < xdim; i++)
        {
            for (int j = 0; j < ydim; j++)
            {
                v2list[i, j] = DDPositionAt.getPositionAt(v2list[i, j].x, v2list[i, j].y);
            }
        }
        for (int i = 0; i < xdim; i++)
        {
            for (int j = 0; j < ydim; j++)
            {
                vlist[i, j] = new Vector3(v2list[i, j].x, v2list[i, j].y, -100);
            }
        }
    }

    private void SetXdimYdim(int x, int y)
    {
        xdim = x;
        ydim = y;
    }

    /// <summary>
    /// The first board is two num2 pieces side by side. Merging them makes one 4 and brings
    /// curScore to exactly 4.
    /// </summary>
    private void FirstStep()
    {
        upTitle.DOText("WELCOME!", time);
        downTitle.DOText("JUST HOLD THE LINE", time);

        SetXdimYdim(1, 2);
        SetHelpPosition();

        pieces3d = new GamePiece3d[xdim, ydim];
        bgs3d = new GameObject[xdim, ydim];
        Grid.Piece3dType type = Grid.Piece3dType.num2;
        for (int i = 0; i < xdim; i++)
        {
            for (int j = 0; j < ydim; j++)
            {
                SpawnBGAndInintPiece(ref bgs3d, ref pieces3d, i, j, type);
            }
        }
        // The close button is shown only when Enter_新手引导 is 0.
        if (GamePref.sInstance.Enter_新手引导 == 0)
        {
            close_button.gameObject.SetActive(true);
            close_button.GetComponent<Image>().DOFade(0, 0);
            close_button.GetComponent<Image>().DOFade(1, time);
        }
    }

    /// <summary>
    /// Each round spawns a finger at cell [0,0], scales it to 0.8, slides it to [0,1] and destroys
    /// it, so the two tweens take 2 × time. The wait matches that length, after which the coroutine
    /// starts a fresh copy of itself unless the first merge is done.
    /// </summary>
    private System.Collections.IEnumerator FingerAnimation()
    {
        var myFinger = Instantiate(finger, transform);
        myfingers.Add(myFinger);
        myFinger.transform.localPosition = pieces3d[0, 0].pos;
        myFinger.transform.DOScale(0.8f, time).OnComplete(() =>
         {
             myFinger.transform.DOLocalMove(pieces3d[0, 1].pos, time).OnComplete(() =>
             {
                 Destroy(myFinger);
             });
         });
        yield return new WaitForSeconds(time * 2);//不要写成time*3会生成2个手指
        if (!touch && !isFinishFirstStep)
        {
            // fingerAnimation always holds the newest round, so MouseUp can stop it.
            StartCoroutine(fingerAnimation = FingerAnimation());
        }
    }

    /// <summary>
    /// Returns true for every touch. Began always passes through so that item taps reach
    /// OnMouseDown, while Moved and Ended are dropped when an item panel is open.
    /// </summary>
    private bool HelpCallBack(DDTouch touch)
    {
        if (Cur_State == RootState.canPlay)
        {
            if (touch.Phase == TouchPhase.Began)
            {
                if (!isFinishFirstStep)
                {
                    // StopAllCoroutines stops every coroutine on this component, not only the
                    // finger hint. The spawned fingers are destroyed by hand, since stopping the
                    // coroutine leaves them and their tweens in place.
                    StopAllCoroutines();
                    foreach (var go in myfingers)
                    {
                        Destroy(go);
                    }
                    myfingers.Clear();
                }
                OnMouseDown(touch.Position);
            }
            else if (touch.Phase == TouchPhase.Moved && ItemPanel_Active == false)
            {
                OnMouseMove(touch.Position);
            }
            else if (touch.Phase == TouchPhase.Ended && ItemPanel_Active == false)
            {
                if (!isFinishFirstStep)
                {
                    // Restarts the hint after each release until the first merge is done.
                    StartCoroutine(fingerAnimation = FingerAnimation());
                }
                OnMouseEnd(touch.Position);
            }
        }
        return true;
    }

    /// <summary>
    /// Checks every cell and keeps the last one within radius, in the array's row-major order. On a
    /// miss, currentPiece3d is left unchanged.
    /// </summary>
    private void ClickWhichPiece3d(Vector2 vector2)
    {
        foreach (var ss in pieces3d)
        {
            if (Vector2.Distance(vector2, ss.pos) < radius)
            {
                currentPiece3d = ss;
            }
        }
    }

    /// <summary>
    /// After the first entry is removed, the list holds three of the four values, so the loop can
    /// only end on the value just removed, which then goes to the back. Successive calls therefore
    /// return 0, 1, 2, 3, 0, … in turn, each mapped to one colour of effect.
    /// </summary>
    private ParticleSystem RandomParticleSystem()
    {
        flag_list.Remove(flag_list[0]);
        int i = flag_list[0];
        while (flag_list.Contains(i))
        {
            i = UnityEngine.Random.Range(0, 4);

        }
        flag_list.Add(i);
        switch (i)
        {
            case 0: return GamePool.SpawnMyEffect_Blue(this);
            case 1: return GamePool.SpawnMyEffect_Green(this);
            case 2: return GamePool.SpawnMyEffect_Red(this);
            default: return GamePool.SpawnMyEffect_Yellow(this);
        }
    }

    /// <summary>
    /// In item mode, a tap starts the clear or x2 coroutine for the piece just hit. Otherwise it
    /// starts a chain when the hit piece is non-empty, carries no line, and no line is active: it
    /// spawns the first link line with box size zero and a ring effect, plays clips[0], and records
    /// the piece in fingerList, lineList and PsList_YuanQuan.
    /// </summary>
    private void OnMouseDown(Vector2 vector2)
    {
        ClickWhichPiece3d(vector2);
        if (ItemPanel_Active)
        {
            if (click_clear)
            {
                StartCoroutine(Clear_Animation());
            }
            else if (click_x2)
            {
                StartCoroutine(X2_Animation());
            }
        }

        if (
            ItemPanel_Active == false &&
            currentPiece3d != null && currentPiece3d.type != Piece3dType.empty &&
            currentPiece3d.lineComponet.line == null && currentLine == null)
        {
            currentLine = GamePool.SpawnMyPSHelp粒子(this);
            // Piece positions are divided by 100 for every particle effect placed in this class.
            currentLine.transform.localPosition = currentPiece3d.pos / 100;
            var muMain = currentLine.main;
            muMain.startColor = currentPiece3d.lineComponet.color;
            var muShape = currentLine.shape;
            muShape.box = Vector3.zero;
            currentPiece3d.lineComponet.line = currentLine;
            start = currentPiece3d.pos;
            if (DDPool.GetAudioEnabled())
            {
                var _as = GamePool.SpawnASLineMusic(this);
                _as.clip = clips[0];
                _as.Play();
            }
            var ps_YuanQuan = GamePool.SpawnMyPieceYuanQuan(this);
            ps_YuanQuan.gameObject.SetGameObjectLayerForCreateGameObject(GameLayerMaskType.help);
            ps_YuanQuan.transform.position = currentPiece3d.pos / 100;
            var m_ps_YuanQuan = ps_YuanQuan.main;
            m_ps_YuanQuan.startColor = currentPiece3d.lineComponet.color;
            PsList_YuanQuan.Add(ps_YuanQuan);
            fingerList.Add(currentPiece3d);
            lineList.Add(currentLine);
            // Seeds the allowed next steps from the first piece.
            GetCanMovePieceList(ref currentPiece3d, ref pieces3d);
        }
    }

    ///<summary>
    ///线的连接规则
    ///</summary>
    public void GetCanMovePieceList(ref GamePiece3d _piece, ref GamePiece3d[,] _pieces3d)
    {
        // Collects up to four orthogonal neighbours inside the board that are non-empty and have
        // the same score as _piece; diagonal cells are never added. The list is cleared first, so
        // a null piece leaves it empty. Example on the board 4,4 / empty,8: the 4 at [0,0] yields
        // only [0,1].
        canMovePieceList.Clear();
        if (_piece != null)
        {
            if (_piece.x < xdim - 1 && _pieces3d[_piece.x + 1, _piece.y].type != Piece3dType.empty && _pieces3d[_piece.x + 1, _piece.y].numberComponent.score == _pieces3d[_piece.x, _piece.y].numberComponent.score)
            {
                //右边有 且 同等级
                canMovePieceList.Add(_pieces3d[_piece.x + 1, _piece.y]);
            }
            if (_piece.x > 0 && _pieces3d[_piece.x - 1, _piece.y].type != Piece3dType.empty && _pieces3d[_piece.x - 1, _piece.y].numberComponent.score == _pieces3d[_piece.x, _piece.y].numberComponent.score)
            {
                //左边有 且 同等级
                canMovePieceList.Add(_pieces3d[_piece.x - 1, _piece.y]);
            }
            if (_piece.y > 0 && _pieces3d[_piece.x, _piece.y - 1].type != Piece3dType.empty && _pieces3d[_piece.x, _piece.y - 1].numberComponent.score == _pieces3d[_piece.x, _piece.y].numberComponent.score)
            {
                //下边有 且 同等级
                canMovePieceList.Add(_pieces3d[_piece.x, _piece.y - 1]);
            }
            if (_piece.y < ydim - 1 && _pieces3d[_piece.x, _piece.y + 1].type != Piece3dType.empty && _pieces3d[_piece.x, _piece.y + 1].numberComponent.score == _pieces3d[_piece.x, _piece.y].numberComponent.score)
            {
                //上边有 且 同等级
                canMovePieceList.Add(_pieces3d[_piece.x, _piece.y + 1]);
            }
        }
        else
        {
            return;
        }
    }

    /// <summary>
    /// Each move does two jobs. First it stretches the active line toward the finger, or snaps it
    /// to an allowed neighbour. Then it either extends the chain onto that neighbour or, if the
    /// finger is back on an earlier chain piece, retracts to it.
    /// </summary>
    private void OnMouseMove(Vector2 vector2)
    {
        ClickWhichPiece3d(vector2);

        if (currentLine != null)
        {
            if (canMovePieceList.Contains(currentPiece3d))
            {
                end = currentPiece3d.pos;
            }
            else
            {
                end = new Vector3(vector2.x, vector2.y, -100);
            }
            // The line sits at the midpoint, its box length is the distance / 100, and it turns
            // about x by the angle from Vector3.left, mirrored to 360 - angle when the end is
            // below the start. Example with both points at the same z: start (0,0), end (0,-100)
            // gives an xy midpoint of (0,-0.5), length 1, and an angle of 90 that becomes 270.
            currentLine.transform.localPosition = (start + (end - start) / 2) / 100;
            var muShape = currentLine.shape;
            muShape.box = new Vector3(0, 0, (end - start).magnitude / 100);
            angle = Vector3.Angle(Vector3.left, (end - start) / 100);
            if (((end - start) / 100).y < 0)
            {
                angle = 360f - angle;
            }
            currentLine.transform.localRotation = Quaternion.Euler(angle, 90, 0);
        }

        if (
            currentPiece3d != null && currentPiece3d.type != Piece3dType.empty
            && currentPiece3d.lineComponet.line == null
            && canMovePieceList.Contains(currentPiece3d)
            )
        {
            // The block above has already snapped the previous line onto this piece, so that line
            // stays fixed between the two pieces. The new piece gets its own line, which becomes
            // the active one.
            currentLine = GamePool.SpawnMyPSHelp粒子(this);
            currentLine.transform.localPosition = currentPiece3d.pos / 100;
            var muMain = currentLine.main;
            muMain.startColor = currentPiece3d.lineComponet.color;
            currentPiece3d.lineComponet.line = currentLine;
            start = currentPiece3d.pos;
            fingerList.Add(currentPiece3d);
            lineList.Add(currentLine);
            GetCanMovePieceList(ref currentPiece3d, ref pieces3d);
            // Links at indices 3, 6, 9, … (the 4th, 7th and 10th piece) get one effect each. The
            // null check prevents a second effect when the loop revisits them.
            if (fingerList.Count >= 4)
            {
                for (int i = 3; i < fingerList.Count; i++)
                {
                    //6消除特效
                    if (i % 3 == 0 && fingerList[i].lineComponet.sixEffect == null)
                    {
                        var sixEffect = RandomParticleSystem();

                        sixEffect.gameObject.SetGameObjectLayerForCreateGameObject(GameLayerMaskType.help);
                        sixEffect.transform.localPosition = (fingerList[i].pos + new Vector3(0, 0, 50)) / 100;
                        fingerList[i].lineComponet.sixEffect = sixEffect;
                        sixEffectList.Add(sixEffect);
                    }
                }
            }
            if (DDPool.GetAudioEnabled())
            {
                var _as = GamePool.SpawnASLineMusic(this);
                // The clip index follows chain length, capped at the last clip. Example: with 5
                // clips, a chain of 7 plays clips[4].
                if (fingerList.Count <= clips.Length)
                {
                    _as.clip = clips[fingerList.Count - 1];
                    _as.Play();
                }
                else
                {
                    _as.clip = clips[clips.Length - 1];
                    _as.Play();
                }
            }
            var ps_YuanQuan = GamePool.SpawnMyPieceYuanQuan(this);
            ps_YuanQuan.gameObject.SetGameObjectLayerForCreateGameObject(GameLayerMaskType.help);
            ps_YuanQuan.transform.position = currentPiece3d.pos / 100;
            var m_ps_YuanQuan = ps_YuanQuan.main;
            m_ps_YuanQuan.startColor = currentPiece3d.lineComponet.color;
            PsList_YuanQuan.Add(ps_YuanQuan);
        }
        //返回操作
        else if (
            currentPiece3d != null && currentPiece3d.type != Piece3dType.empty && currentPiece3d.lineComponet.line != null
            && fingerList.Count > 1 && fingerList.Contains(currentPiece3d)
            )
        {
            // t is the chain index of the piece under the finger; touching the newest piece does
            // nothing.
            int t = fingerList.IndexOf((currentPiece3d));
            if (t != fingerList.Count - 1)
            {
                //六宫格合并判定
                if (t == 0 && fingerList.Count % 2 == 0 && fingerList.Count >= 4)
                {
                    bool isCube = new Vector2(fingerList[0].x, fingerList[0].y) + new Vector2(fingerList[fingerList.Count / 2].x, fingerList[fingerList.Count / 2].y) ==
                                                             new Vector2(fingerList[fingerList.Count / 2 - 1].x, fingerList[fingerList.Count / 2 - 1].y)
                                                       + new Vector2(fingerList[fingerList.Count - 1].x, fingerList[fingerList.Count - 1].y);
                    if (isCube)
                    {
                        //为六宫格则执行
                        this.isCube = true;
                        return;//如果是六宫格则不需要执行返回清除
                    }
                }
                {
                    // Removes every piece after t, working back from the end, and despawns its
                    // line, link effect and ring at the same index, so the three lists stay
                    // aligned.
                    for (int i = fingerList.Count - 1; i > t; i--)
                    {
                        if (fingerList[i].lineComponet.line != null)
                        {
                            fingerList[i].lineComponet.line = null;
                            GamePool.Despawn(lineList[i]);
                            lineList.Remove(lineList[i]);
                        }
                        if (fingerList[i].lineComponet.sixEffect != null)
                        {
                            GamePool.Despawn(fingerList[i].lineComponet.sixEffect);
                            sixEffectList.Remove(fingerList[i].lineComponet.sixEffect);
                            fingerList[i].lineComponet.sixEffect = null;
                        }
                        fingerList.Remove(fingerList[i]);
                        GamePool.Despawn(PsList_YuanQuan[i]);
                        PsList_YuanQuan.Remove(PsList_YuanQuan[i]);
                    }
                    // The line of the piece at t becomes the active one again and start moves
                    // there. The hit test is rerun before the neighbours are recomputed, and the
                    // clip played is clips[t], capped at the last clip.
                    currentLine = lineList[t];
                    ClickWhichPiece3d(vector2);

                    start = currentPiece3d.pos;
                    GetCanMovePieceList(ref currentPiece3d, ref pieces3d);
                    if (DDPool.GetAudioEnabled())
                    {
                        var _as = GamePool.SpawnASLineMusic(this);
                        if (t <= clips.Length - 1)
                        {
                            _as.clip = clips[t];
                            _as.Play();
                        }
                        else
                        {
                            _as.clip = clips[clips.Length - 1];
                            _as.Play();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A chain of two or more merges through MouseUp, unless a loop merge is still flying. A lone
    /// piece, or no chain at all, only tears down rings and lines and clears the chain state.
    /// </summary>
    private void OnMouseEnd(Vector2 vector2)
    {
        if (fingerList.Count > 1)
        {
            if (!cubeFly)
            {
                StartCoroutine(MouseUp());
            }
        }
        else
        {
            //清除所有特效
            foreach (var ps_YL in PsList_YuanQuan)
            {
                GamePool.Despawn(ps_YL);
            }
            PsList_YuanQuan.Clear();
            foreach (var item in lineList)
            {
                GamePool.Despawn(item);
            }
            // Clearing line on each piece lets it start or join a chain again, since both
            // OnMouseDown and chain extension require line == null.
            foreach (var piece in fingerList)
            {
                piece.lineComponet.line = null;
            }
            currentPiece3d = null;
            currentLine = null;
            lineList.Clear();
            canMovePieceList.Clear();
            fingerList.Clear();
        }
    }

    /// <summary>
    /// Maps the chain sum to the result type by range: 4–7 gives num4, 8–15 gives num8, and 16–31
    /// gives num16. Example: three 2s sum to 6 and give num4, while nine 2s sum to 18 and give
    /// num16. Sums below 4 or above 31 return the previous result.
    /// </summary>
    private Piece3dType SetResultNumberType(int _sum)
    {
        if (_sum >= 4 && _sum < 8)
        {
            resultType = Piece3dType.num4;
        }
        else if (_sum >= 8 && _sum < 16)
        {
            resultType = Piece3dType.num8;
        }
        else if (_sum >= 16 && _sum < 32)
        {
            resultType = Piece3dType.num16;
        }
        return resultType;
    }

    /// <summary>
    /// Any type other than num2, num4 or num8, empty included, gets the num16 pooled piece.
    /// </summary>
    private ParticleSystem SpawnPiece(Grid.Piece3dType _type)
    {
        switch (_type)
        {
            case Piece3dType.num2: return GamePool.Spawn_help_2(this);
            case Piece3dType.num4: return GamePool.Spawn_help_4(this);
            case Piece3dType.num8: return GamePool.Spawn_help_8(this);
            default: return GamePool.Spawn_help_16(this);
        }
    }

    /// <summary>
    /// Merge sequence: drops the effects and sets noReady, then adds the chain sum to curScore and
    /// animates the pieces away. It leaves an empty in every chain cell but the last, places the
    /// result piece there, and runs Fill. Finally it restores canPlay and lets LevelUp pick the
    /// next board.
    /// </summary>
    private System.Collections.IEnumerator MouseUp()
    {
        if (sixEffectList.Count > 0)
        {
            foreach (var effect in sixEffectList)
            {
                GamePool.Despawn(effect);
            }
            sixEffectList.Clear();
        }
        foreach (var ps_YL in PsList_YuanQuan)
        {
            GamePool.Despawn(ps_YL);
        }
        PsList_YuanQuan.Clear();
        Cur_State = RootState.noReady;

        int sum = 0;
        for (int i = 0; i < fingerList.Count; i++)
        {
            sum += fingerList[i].numberComponent.score;
        }
        curScore += sum;
        // curScore is exactly 4 only after the first board's merge of two 2s, so this ends the
        // finger hint for good.
        if (curScore == 4)
        {
            isFinishFirstStep = true;//为了不再生成天灾一样的手指动画
            StopCoroutine(fingerAnimation);
            foreach (var go in myfingers)
            {
                Destroy(go);
            }
            myfingers.Clear();
        }
        resultType = SetResultNumberType(sum);
        //六宫格合并判定
        if (fingerList.Count % 2 == 0 && fingerList.Count >= 4 && new Vector2(fingerList[0].x, fingerList[0].y) + new Vector2(fingerList[fingerList.Count / 2].x, fingerList[fingerList.Count / 2].y) ==
                                                                                    new Vector2(fingerList[fingerList.Count / 2 - 1].x, fingerList[fingerList.Count / 2 - 1].y)
                                                              + new Vector2(fingerList[fingerList.Count - 1].x, fingerList[fingerList.Count - 1].y))
        {
            // Same loop test as in OnMouseMove. A loop sends every piece along a curve through a
            // random point to targetPos while shrinking over 1 s, and cubeFly blocks new releases
            // meanwhile.
            cubeFly = true;
            foreach (var line in lineList)
            {
                GamePool.Despawn(line);
            }
            lineList.Clear();
            float timer = 1;
            for (int i = 0; i < fingerList.Count; i++)
            {
                var randomV3 = new Vector3(UnityEngine.Random.Range(-360f, 360f), UnityEngine.Random.Range(-520f, 640f), -100);
                Vector3[] paths = new Vector3[] { randomV3, targetPos.localPosition + new Vector3(0, 0, -100) };
                fingerList[i].transform.DOLocalPath(paths, timer, PathType.CatmullRom, PathMode.Full3D, 10);
                fingerList[i].transform.DOScale(0, timer);
            }
            yield return new WaitForSeconds(timer);

            cubeFly = false;
        }
        else
        {
            foreach (var line in lineList)
            {
                GamePool.Despawn(line);
            }
            lineList.Clear();
            // A plain chain shrinks every piece into the last one over pieceTime.
            for (int i = 0; i < fingerList.Count; i++)
            {
                fingerList[i].transform.DOLocalMove(fingerList[fingerList.Count - 1].pos, pieceTime);
                fingerList[i].transform.DOScale(Vector3.zero, pieceTime);
            }
            yield return new WaitForSeconds(pieceTime);
        }

        // Numbered pieces go back to the pool. The empties that replace them are instantiated, and
        // are later removed with Destroy.
        for (int i = 0; i < fingerList.Count; i++)
        {
            GamePool.Despawn(fingerList[i]);
            if (i < fingerList.Count - 1)
            {
                var empty = Instantiate(piece3dPrefabDict[Piece3dType.empty], transform);
                empty.transform.localPosition = fingerList[i].pos;
                pieces3d[fingerList[i].x, fingerList[i].y] = empty.GetComponent<GamePiece3d>();
                pieces3d[fingerList[i].x, fingerList[i].y]
                    .InitHelp(fingerList[i].x, fingerList[i].y, Piece3dType.empty, this);
            }
        }
        // The result piece takes the last chain cell, and its score and colour come from
        // resultType.
        ParticleSystem resultPiece = SpawnPiece(resultType);
        int lastIndex = fingerList.Count - 1;
        int x = fingerList[lastIndex].x;
        int y = fingerList[lastIndex].y;

        resultPiece.transform.SetParent(transform, false);
        resultPiece.transform.localPosition = fingerList[lastIndex].pos;
        pieces3d[x, y] = resultPiece.GetComponent<GamePiece3d>();
        pieces3d[x, y].InitHelp(fingerList[lastIndex].x, fingerList[lastIndex].y, resultType, this);
        pieces3d[x, y].numberComponent.SetScore(resultType);
        pieces3d[x, y].lineComponet.SetColor();

        // Chains of four or more add a star effect parented to the result piece.
        if (fingerList.Count >= 4)
        {
            GamePool.Spawn_Level_Star_Music(this);
            var myStar = GamePool.Spawn_Level_MyStar(this);
            myStar.gameObject.SetGameObjectLayerForCreateGameObject(GameLayerMaskType.help);
            myStar.transform.SetParent(pieces3d[x, y].transform, false);
            myStar.transform.localPosition = Vector3.zero;
            var muMain = myStar.main;
            muMain.startColor = pieces3d[x, y].lineComponet.color;
        }
        if (!typeList.Contains(resultType))
        {
            typeList.Add(resultType);
            GamePool.SpawnASSurpriseMusic(this);
            var fast = GamePool.SpawnMyPSEffect(this);
            fast.gameObject.SetGameObjectLayerForCreateGameObject(GameLayerMaskType.help);
            fast.transform.SetParent(pieces3d[x, y].transform);
            fast.transform.localPosition = Vector3.zero;
        }
        else
        {
            GamePool.SpawnASMouseUpMusic(this);
        }
        // Fill runs after the grid entries are replaced, so gravity sees the new empties.
        Fill();
        currentPiece3d = null;
        currentLine = null;
        fingerList.Clear();

        // Input stays blocked for pieceTime more before canPlay returns and LevelUp starts.
        yield return new WaitForSeconds(pieceTime);
        Cur_State = RootState.canPlay;
        StartCoroutine(LevelUp());
    }

    /// <summary>
    /// Places the background at the 2D layout point, plus a pooled numbered piece that starts at
    /// the screen centre and travels to its cell in 0.5 s.
    /// </summary>
    private void SpawnBGAndInintPiece(ref GameObject[,] _bgs, ref GamePiece3d[,] _pieces, int _x, int _y, Piece3dType _type)
    {
        float time = 1;

        _bgs[_x, _y] = Instantiate(bgCell, transform);
        _bgs[_x, _y].transform.localPosition = v2list[_x, _y];

        var piece3d = SpawnPiece(_type);
        piece3d.transform.SetParent(transform, false);
        _pieces[_x, _y] = piece3d.GetComponent<GamePiece3d>();
        _pieces[_x, _y].InitHelp(_x, _y, _type, this);
        _pieces[_x, _y].numberComponent.SetScore(_type);
        _pieces[_x, _y].lineComponet.SetColor();
        _pieces[_x, _y].transform.localPosition = DDPositionAt.getCenter中心坐标();
        _pieces[_x, _y].transform.DOLocalMove(_pieces[_x, _y].pos, time / 2f);
    }

    /// <summary>
    /// Empties are instantiated from piece3dPrefabDict and placed directly at vlist with no
    /// animation. This requires Start's fade-in to have filled the dictionary.
    /// </summary>
    private void SpawnEmptyAndInintPiece(ref GamePiece3d[,] _pieces, int _x, int _y, Piece3dType _type = Piece3dType.empty)
    {
        var empty = Instantiate(piece3dPrefabDict[_type], transform);
        empty.transform.localPosition = vlist[_x, _y];
        _pieces[_x, _y] = empty.GetComponent<GamePiece3d>();
        _pieces[_x, _y].InitHelp(_x, _y, _type, this);
    }

    /// <summary>
    /// Same as SpawnBGAndInintPiece without a background, for boards that keep their existing
    /// backgrounds.
    /// </summary>
    private void SpawnAndInintPiece(ref GamePiece3d[,] _pieces, int _x, int _y, Piece3dType _type)
    {
        float time = 1;

        var piece3d = SpawnPiece(_type);
        piece3d.transform.SetParent(transform, false);
        _pieces[_x, _y] = piece3d.GetComponent<GamePiece3d>();
        _pieces[_x, _y].InitHelp(_x, _y, _type, this);
        _pieces[_x, _y].numberComponent.SetScore(_type);
        _pieces[_x, _y].lineComponet.SetColor();
        _pieces[_x, _y].transform.localPosition = DDPositionAt.getCenter中心坐标();
        _pieces[_x, _y].transform.DOLocalMove(_pieces[_x, _y].pos, time / 2f);
    }

    /// <summary>
    /// Chooses the next board from curScore. Chain sums make the scripted path 4 (two 2s) → 28 (4 +
    /// 8 + 16) → 46 (+18, all nine 2s) → 54 (+8, all four 2s). Totals between those steps mean the
    /// chain missed pieces, so the score is rolled back and the board refilled with 2s. Any other
    /// total, such as 12 after merging the two 4s, keeps the current board.
    /// </summary>
    private System.Collections.IEnumerator LevelUp()
    {
        float time = 1;
        //第一次升级 变成二选一
        if (curScore == 4)
        {
            yield return new WaitForSeconds(time);
            upTitle.DOText("TRY TO MATCH ALL NUMBERS", time);
            downTitle.DOText("CONNECTIONS CAN'T BE DIAGONAL!", time);
            // Empties were instantiated, so they are destroyed, while numbered pieces go back to
            // the pool.
            foreach (var go in pieces3d)
            {
                if (go.type == Piece3dType.empty)
                {
                    Destroy(go.gameObject);
                    DDLog.Log("销毁空");
                }
                else
                {
                    GamePool.Despawn(go);
                }
            }
            foreach (var go in bgs3d)
            {
                Destroy(go);
            }
            SetXdimYdim(2, 2);
            SetHelpPosition();

            Array.Clear(bgs3d, 0, bgs3d.Length);
            bgs3d = new GameObject[xdim, ydim];
            Array.Clear(pieces3d, 0, pieces3d.Length);
            pieces3d = new GamePiece3d[xdim, ydim];

            for (int x = 0; x < xdim; x++)
            {
                for (int y = 0; y < ydim; y++)
                {
                    // Builds 4,4 / empty,8, so the two 4s merge first and the result can then join
                    // the 8. The empty cell gets no background.
                    if (x == 0 && y == 0)
                    {
                        SpawnBGAndInintPiece(ref bgs3d, ref pieces3d, x, y, Piece3dType.num4);
                    }
                    else if (x == 0 && y == 1)
                    {
                        SpawnBGAndInintPiece(ref bgs3d, ref pieces3d, x, y, Piece3dType.num4);
                    }
                    else if (x == 1 && y == 0)
                    {
                        SpawnEmptyAndInintPiece(ref pieces3d, x, y, Piece3dType.empty);
                    }
                    else if (x == 1 && y == 1)
                    {
                        SpawnBGAndInintPiece(ref bgs3d, ref pieces3d, x, y, Piece3dType.num8);
                    }
                }
            }
        }
        else if (curScore == 28)//第二次升级 变成所有
        {
            yield return new WaitForSeconds(time);
            upTitle.DOText("LONG CHAINS GIVE MORE POINTS", time);
            downTitle.DOText("CONNECT ALL WITH ONE LINE!", time);
            foreach (var go in pieces3d)
            {
                if (go.type == Piece3dType.empty)
                {
                    Destroy(go.gameObject);
                }
                else
                {
                    GamePool.Despawn(go);
                }
            }
            foreach (var go in bgs3d)
            {
                Destroy(go);
            }
            SetXdimYdim(3, 3);
            SetHelpPosition();
            Array.Clear(bgs3d, 0, bgs3d.Length);
            bgs3d = new GameObject[xdim, ydim];
            Array.Clear(pieces3d, 0, pieces3d.Length);
            pieces3d = new GamePiece3d[xdim, ydim];
            Piece3dType type = Grid.Piece3dType.num2;
            for (int i = 0; i < xdim; i++)
            {
                for (int j = 0; j < ydim; j++)
                {
                    SpawnBGAndInintPiece(ref bgs3d, ref pieces3d, i, j, type);
                }
            }
        }
        else if (curScore > 28 && curScore < 46)//28到46之间升级 变成全部1纯气泡
        {
            // Rolls the score back so that the next full chain of nine again lands exactly on 46.
            curScore = 28;
            foreach (var go in pieces3d)
            {
                if (go.type == Piece3dType.empty)
                {
                    Destroy(go.gameObject);
                }
                else
                {
                    GamePool.Despawn(go);
                }
            }

            SetXdimYdim(3, 3);
            SetHelpPosition();
            Array.Clear(pieces3d, 0, pieces3d.Length);
            pieces3d = new GamePiece3d[xdim, ydim];
            Piece3dType type = Grid.Piece3dType.num2;
            for (int i = 0; i < xdim; i++)
            {
                for (int j = 0; j < ydim; j++)
                {
                    SpawnAndInintPiece(ref pieces3d, i, j, type);
                }
            }
        }
        else if (curScore == 46)//第三次升级 变成2×2大图
        {
            yield return new WaitForSeconds(time);
            upTitle.DOText("TOP PANEL SHOWS YOUR PROGRESS", time);
            downTitle.DOText("CONNECT ALL WITH ONE LINE!", time);
            foreach (var go in pieces3d)
            {
                if (go.type == Piece3dType.empty)
                {
                    Destroy(go.gameObject);
                }
                else
                {
                    GamePool.Despawn(go);
                }
            }
            foreach (var go in bgs3d)
            {
                Destroy(go);
            }
            SetXdimYdim(2, 2);
            SetHelpPosition();
            pieces3d = new GamePiece3d[xdim, ydim];
            bgs3d = new GameObject[xdim, ydim];
            Piece3dType type = Grid.Piece3dType.num2;
            for (int i = 0; i < xdim; i++)
            {
                for (int j = 0; j < ydim; j++)
                {
                    SpawnBGAndInintPiece(ref bgs3d, ref pieces3d, i, j, type);
                }
            }
        }
        else if (curScore > 46 && curScore < 54)//46到54之间升级 变成全部1纯气泡2×2
        {
            // Same rollback for the 2×2 board of 2s, so that a four-piece loop reaches 54.
            curScore = 46;
            foreach (var go in pieces3d)
            {
                if (go.type == Piece3dType.empty)
                {
                    Destroy(go.gameObject);
                }
                else
                {
                    GamePool.Despawn(go);
                }
            }

            SetXdimYdim(2, 2);
            SetHelpPosition();
            pieces3d = new GamePiece3d[xdim, ydim];
            Piece3dType type = Grid.Piece3dType.num2;
            for (int i = 0; i < xdim; i++)
            {
                for (int j = 0; j < ydim; j++)
                {
                    SpawnAndInintPiece(ref pieces3d, i, j, type);
                }
            }
        }
        else if (curScore == 54)//第四次升级 变成2×2最终图
        {
            yield return new WaitForSeconds(time);
            foreach (var go in pieces3d)
            {
                if (go.type == Piece3dType.empty)
                {
                    Destroy(go.gameObject);
                }
                else
                {
                    GamePool.Despawn(go);
                }
            }
            foreach (var go in bgs3d)
            {
                Destroy(go);
            }
            SetXdimYdim(2, 2);
            SetHelpPosition();
            Array.Clear(bgs3d, 0, bgs3d.Length);
            bgs3d = new GameObject[xdim, ydim];
            Array.Clear(pieces3d, 0, pieces3d.Length);
            pieces3d = new GamePiece3d[xdim, ydim];


            // Final board 8,8 / 4,16, used by the item buttons.
            for (int x = 0; x < xdim; x++)
            {
                for (int y = 0; y < ydim; y++)
                {
                    if (x == 0 && y == 0)
                    {
                        SpawnBGAndInintPiece(ref bgs3d, ref pieces3d, x, y, Piece3dType.num8);
                    }
                    else if (x == 0 && y == 1)
                    {
                        SpawnBGAndInintPiece(ref bgs3d, ref pieces3d, x, y, Piece3dType.num8);
                    }
                    else if (x == 1 && y == 0)
                    {
                        SpawnBGAndInintPiece(ref bgs3d, ref pieces3d, x, y, Piece3dType.num4);
                    }
                    else if (x == 1 && y == 1)
                    {
                        SpawnBGAndInintPiece(ref bgs3d, ref pieces3d, x, y, Piece3dType.num16);
                    }
                }
            }
            yield return new WaitForSeconds(0.5f);
            // Touches stop here until a button handler sets canPlay again.
            Cur_State = RootState.noReady;
            RefreshButton.gameObject.SetActive(true);
            upTitle.gameObject.SetActive(false);
            downTitle.gameObject.SetActive(false);
            // The finger hint loops its scale until a button handler destroys my_finger.
            my_finger = Instantiate(finger_Prefab, RefreshButton.transform);
            my_finger.transform.localPosition = new Vector3(0, 0, -100);
            my_finger.transform.DOScale(0.8f, 1f).SetLoops(-1);
        }
    }

    /// <summary>
    /// Repeats FillStep until a pass moves nothing, so each piece falls as far as the empties below
    /// allow.
    /// </summary>
    private void Fill()
    {
        while (FillStep()) { }
    }

    private float gridAniamtionTime = 0.3f;

    /// <summary>
    /// Scans the first index from the top down to 1 and moves each movable piece onto an empty cell
    /// at the index below, refilling the vacated cell with a new empty. Example on 2×2: an empty at
    /// [0,0] under a piece at [1,0] ends with the piece at [0,0] and a fresh empty at [1,0]; the
    /// next pass finds nothing, and Fill stops.
    /// </summary>
    private bool FillStep()
    {
        bool moved = false;
        for (int y = xdim - 1; y > 0; y--)
        {
            for (int b = 0; b < ydim; b++)
            {
                GamePiece3d piece = pieces3d[y, b];
                if (piece != null && piece.isCanMoved())
                {
                    GamePiece3d below = pieces3d[y - 1, b];

                    if (below.type == Piece3dType.empty)
                    {
                        // The empty below is destroyed before its grid entry is overwritten, so
                        // only one piece object occupies each cell.
                        Destroy(below.gameObject);
                        piece.moveComponent.HelpMove(y - 1, b);
                        pieces3d[y - 1, b] = piece;
                        SpawnEmptyAndInintPiece(ref pieces3d, y, b, Piece3dType.empty);
                        moved = true;
                    }
                }
            }
        }
        return moved;
    }

    public GameObject finger_Prefab;
    private bool finishHelp;//判定是否在step3状态下触碰close_button
    private GameObject my_finger;

    /// <summary>
    /// Before the tutorial finishes, the button pops the scene at once. After Clear_Animation sets
    /// finishHelp, it plays a sound and fades out first.
    /// </summary>
    private void Click_Close_Button()
    {
        if (finishHelp)
        {
            GamePool.SpawnItemAudio(this);
            StartCoroutine(Close_Fade());
        }
        else
        {
            DDLoadLevel.PopScene(1);
        }
    }

    public Text upTitle;
    public Text downTitle;
    public Text finish;
    public Button close_button;
    public RectTransform parent, sssstars;
    Image ParentIamge;
    public AudioClip[] clips;
    public GameObject yuanQuan;
    private System.Collections.IEnumerator Close_Fade()
    {
        // When Enter_新手引导 is -1, the level scene is loaded and the value is stored as 0 and saved.
        // Otherwise the star tweens are killed, then the text, panel, close button and star images
        // fade over time before the scene is popped.
        if (GamePref.sInstance.Enter_新手引导 == -1)
        {
            DDLoadLevel.LoadRoot("level");
            GamePref.sInstance.Enter_新手引导 = 0;
            GamePref.sInstance.Save();
        }
        else
        {
            List<MaskableGraphic> graphics = new List<MaskableGraphic>();
            graphics.Add(finish);
            graphics.Add(ParentIamge);
            Image[] close_buttonImages = close_button.transform.GetComponentsInChildren<Image>();
            var starTweemers = sssstars.GetComponent<Stars>().GetStarTweemers();
            var starImages = sssstars.GetComponentsInChildren<Image>();
            foreach (var item in starTweemers)
            {
                item.Kill(false);
            }
            foreach (var item in close_buttonImages)
            {
                graphics.Add(item);
            }
            foreach (var item in starImages)
            {
                graphics.Add(item);
            }
            foreach (var item in graphics)
            {
                item.DOFade(0, time);
            }
            yield return new WaitForSeconds(time);
            DDLoadLevel.PopScene(1);
        }
    }

    /// <summary>
    /// True between Root_Click_Item and Root_Click_Item_Finish; blocks chain drawing.
    /// </summary>
    private bool ItemPanel_Active;
    private bool click_x2;
    private bool click_clear;
    public Text itemButtonMaskText;
    /// <summary>
    /// Highest score found when x2 mode opened; the finish event resets it to 0.
    /// </summary>
    private int x2max;
    /// <summary>
    /// Enters x2 mode: moves the mask, this board and the x2 button to the end of the sibling
    /// order, sends Root_Click_Item, and records the highest board score in x2max. When that score
    /// is above 2, a mask covers every piece holding it, and X2_Animation refuses to double those.
    /// Example on a board of 8, 4, 2 and 16: x2max is 16, and only the 16 is masked.
    /// </summary>
    public void Click_X2_Button()
    {
        // canPlay is needed so that the next tap reaches OnMouseDown.
        Cur_State = RootState.canPlay;
        Destroy(my_finger);

        GamePool.SpawnButtonAudio(this);
        ItemMask.transform.SetAsLastSibling();
        transform.SetAsLastSibling();
        x2Button.transform.SetAsLastSibling();
        itemButtonMaskText.text = "Tap a dot to multiply it";

        DDEvent.SendEvent(GameEventType.Root_Click_Item, x2Button);

        int max = 0;
        foreach (var go in pieces3d)
        {
            if (go.type != Piece3dType.empty && go.numberComponent.score > max)
            {
                max = go.numberComponent.score;
            }
        }
        x2max = max;
        if (x2max > 2)
        {
            foreach (var go in pieces3d)
            {
                if (go.type != Piece3dType.empty && go.numberComponent.score == max)
                {
                    var go_X2Mask = Instantiate(X2Mask_Prefab, transform);
                    go_X2Mask.SetGameObjectLayerForCreateGameObject(GameLayerMaskType.help);
                    go_X2Mask.transform.localPosition = new Vector3(go.pos.x, go.pos.y, -200);
                    x2maskList.Add(go_X2Mask);
                }
            }
        }
    }

    public GameObject X2Mask_Prefab;
    /// <summary>
    /// Masks over the pieces x2 may not double; cleared when X2_Animation finishes.
    /// </summary>
    private List<GameObject> x2maskList = new List<GameObject>();
    public GameObject ChuiZi1000t;
    /// <summary>
    /// Replaces the tapped piece with the next Piece3dType value. The effect's root uses the old
    /// colour, and every child system after index 0 uses the new type's colour, since
    /// GetComponentsInChildren returns the root first. The old piece shrinks over 0.5 s, then the
    /// new one grows and flashes.
    /// </summary>
    private System.Collections.IEnumerator X2_Animation()
    {
        if (currentPiece3d != null)
        {
            if (currentPiece3d.numberComponent.score != x2max)
            {
                Cur_State = RootState.noReady;
                GamePool.Spawn_Level_X2_Music(this);
                int x = currentPiece3d.x;
                int y = currentPiece3d.y;
                Piece3dType newPieceType = currentPiece3d.type + 1;
                var ps = GamePool.SpawnMyX2Effect_Green(this);
                ps.gameObject.SetGameObjectLayerForCreateGameObject(GameLayerMaskType.help);
                ps.transform.localPosition = currentPiece3d.pos / 100 + new Vector3(0, 0, -1);
                var ps_main = ps.main;
                ps_main.startColor = currentPiece3d.lineComponet.color;
                var ps_child = ps.GetComponentsInChildren<ParticleSystem>();
                for (int i = 1; i < ps_child.Length; i++)
                {
                    var ps_child_main = ps_child[i].main;
                    ps_child_main.startColor = ColorTable.Instance.LineTypeColorDict[newPieceType];
                }
                float x2Time = 1f;
                currentPiece3d.transform.DOScale(0, x2Time * 0.5f);
                yield return new WaitForSeconds(x2Time * 0.5f);
                GamePool.Despawn(currentPiece3d);
                var newPiece = SpawnPiece(newPieceType);
                newPiece.transform.SetParent(transform, false);
                newPiece.transform.localPosition = currentPiece3d.pos;
                newPiece.transform.localScale = Vector3.zero;
                newPiece.transform.DOScale(1, x2Time * 0.5f).SetEase(Ease.InOutSine).OnComplete(() =>
                {
                    newPiece.transform.DOScale(1.2f, x2Time * 0.5f).SetEase(Ease.Flash, 2, 1);
                });
                pieces3d[x, y] = newPiece.GetComponent<GamePiece3d>();
                pieces3d[x, y].InitHelp(x, y, newPieceType, this);
                pieces3d[x, y].numberComponent.SetScore(newPieceType);
                pieces3d[x, y].lineComponet.SetColor();
                yield return new WaitForSeconds(x2Time);
                // The finish event sent just below has a listener that sets noReady, so touches
                // stay off until Click_Clear_Button.
                Cur_State = RootState.canPlay;
                foreach (var go in x2maskList)
                {
                    Destroy(go);
                }
                x2maskList.Clear();
                DDEvent.SendEvent(GameEventType.Root_Click_Item_Finish, x2Button);
                // Reveals the Clear button with its looping finger hint as the next step.
                ClearButton.gameObject.SetActive(true);
                my_finger = Instantiate(finger_Prefab, ClearButton.transform);
                my_finger.transform.localPosition = new Vector3(0, 0, -100);
                my_finger.transform.DOScale(0.8f, 1f).SetLoops(-1);
                currentPiece3d = null;
            }
        }
    }

    /// <summary>
    /// Same item-mode entry as x2, without a mask pass; Clear_Animation handles the tapped piece.
    /// </summary>
    public void Click_Clear_Button()
    {
        Cur_State = RootState.canPlay;
        GamePool.SpawnButtonAudio(this);
        Destroy(my_finger);
        ItemMask.transform.SetAsLastSibling();
        transform.SetAsLastSibling();
        ClearButton.transform.SetAsLastSibling();
        itemButtonMaskText.text = "Tap a dot to remove it";

        DDEvent.SendEvent(GameEventType.Root_Click_Item, ClearButton);
    }

    /// <summary>
    /// Hammer sequence: the hammer drops from 450 above the piece to 30 above in 0.3 s, then to 30
    /// below in 0.08 s while the piece squashes to 2 × 0.2 and smoke appears. After 0.38 s, the
    /// boom effect takes the piece's colour, the piece is despawned, and the hammer rises 50 and
    /// shrinks away within 0.75 s.
    /// </summary>
    private System.Collections.IEnumerator Clear_Animation()
    {
        Destroy(my_finger);
        if (currentPiece3d != null)
        {
            Cur_State = RootState.noReady;
            int x = currentPiece3d.x;
            int y = currentPiece3d.y;

            #region 锤子动画
            float time = 0.3f;
            float needTime = 0.08f;
            GameObject go = Instantiate(ChuiZi1000t, transform);
            go.SetGameObjectLayerForCreateGameObject(GameLayerMaskType.help);
            go.transform.localScale = Vector3.one * 50;
            go.transform.localPosition = currentPiece3d.pos + new Vector3(0, 450, 0);
            go.transform.DOLocalMove(currentPiece3d.pos + new Vector3(0, 30, 0), time).OnComplete(() =>
            {
                go.transform.DOLocalMove(currentPiece3d.pos - new Vector3(0, 30, 0), needTime);
                currentPiece3d.transform.DOScaleY(0.2f, needTime);
                currentPiece3d.transform.DOScaleX(2f, needTime);
                currentPiece3d.transform.DOLocalMoveY(currentPiece3d.pos.y - 30, needTime);
                var ps = GamePool.SpawnMySmoke(this);
                ps.gameObject.SetGameObjectLayerForCreateGameObject(GameLayerMaskType.help);
                ps.transform.position = (currentPiece3d.pos + new Vector3(0, -40, 0)) / 100;
                ps.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 90));
            });
            yield return new WaitForSeconds(time + needTime);
            var ps_boom = GamePool.SpawnMyPS1000tBoom(this);
            ps_boom.gameObject.SetGameObjectLayerForCreateGameObject(GameLayerMaskType.help);
            ps_boom.transform.position = (currentPiece3d.pos + new Vector3(0, -40, 0)) / 100;
            ps_boom.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
            var boomMain = ps_boom.main;
            boomMain.startColor = currentPiece3d.lineComponet.color;
            GamePool.Despawn(pieces3d[x, y]);
            GamePool.SpawnAS1000tBoom(this);
            float dTime = 0.5f;
            go.transform.DOLocalMoveY(go.transform.localPosition.y + 50, dTime).OnComplete(() =>
            {
                go.transform.DOScale(0, dTime / 2f).OnComplete(() =>
                 {
                     Destroy(go);
                 });
            });

            yield return new WaitForSeconds(dTime + dTime / 2f);
            #endregion

            // The cleared cell becomes an empty, so Fill can drop pieces into it.
            SpawnEmptyAndInintPiece(ref pieces3d, x, y, Piece3dType.empty);
            Fill();
            yield return new WaitForSeconds(gridAniamtionTime);
            // noReady and the finish event end all input; the rest of the coroutine is the closing
            // sequence.
            Cur_State = RootState.noReady;
            DDEvent.SendEvent(GameEventType.Root_Click_Item_Finish, ClearButton);
            currentPiece3d = null;

            // Reuses the local time as 1 s for the fade-out of pieces and backgrounds. The titles
            // are shown only to fade them while the finish text types in.
            time = 1f;
            yield return new WaitForSeconds(time);
            foreach (var piece in pieces3d)
            {
                piece.transform.DOScale(0, time);
            }
            foreach (var bg in bgs3d)
            {
                bg.GetComponent<Image>().DOFade(0, time);
            }
            yield return new WaitForSeconds(time);
            upTitle.gameObject.SetActive(true);
            downTitle.gameObject.SetActive(true);
            finish.DOText("CONGRATULATIONS!\nCOMPLETE THE TUTORIAL!", time, false);
            upTitle.DOFade(0, time);
            downTitle.DOFade(0, time);
            yield return new WaitForSeconds(1f);
            // finishHelp makes the close button fade out before leaving.
            finishHelp = true;
            StartCoroutine(Close_Fade());
        }
    }

    public void Click_Refresh_Button()
    {
        GamePool.SpawnButtonAudio(this);
        Cur_State = RootState.noReady;
        StartCoroutine(Refresh_Animation());
    }

    /// <summary>
    /// Spins the refresh icon, shrinks and fades the backgrounds, and flies every piece into the
    /// button over 1.5 s before rebuilding. The highest score survives only when it is above 8;
    /// otherwise max becomes 0 and every piece is replaced. Example on 8,8 / 4,16: max is 16, so
    /// the 16 is kept and the three others get random types from the first three Piece3dType
    /// values.
    /// </summary>
    private System.Collections.IEnumerator Refresh_Animation()
    {
        Destroy(my_finger);
        GamePool.Spawn_Level_Refresh_Music(this);
        float time = 1.5f;
        RefreshButton.transform.Find("Refresh3D").DORotate(new Vector3(0, 0, 360), time, RotateMode.FastBeyond360);

        foreach (var go in bgs3d)
        {
            go.transform.DOScale(0, time);
            go.transform.DORotate(new Vector3(0, 0, 360), time, RotateMode.FastBeyond360);
            go.GetComponent<Image>().DOFade(0, time);
        }
        foreach (var go in pieces3d)
        {
            Vector3 randomV3 = new Vector3(UnityEngine.Random.Range(-360f, 360f), UnityEngine.Random.Range(-520f, 640f), -100);
            Vector3[] paths = new Vector3[] { randomV3, RefreshButton.transform.localPosition + new Vector3(0, 0, -100) };
            go.transform.DOLocalPath(paths, time, PathType.CatmullRom, PathMode.Full3D, 10);
            go.transform.DOScale(0, time);
        }
        yield return new WaitForSeconds(time);
        RefreshButton.transform.Find("Refresh3D").DORotate(new Vector3(0, 0, -360), time,
          RotateMode.FastBeyond360);
        int max = 0;
        foreach (var go in pieces3d)
        {
            if (go.numberComponent.score > max)
            {
                max = go.numberComponent.score;
            }
        }
        if (max <= 8)
        {
            max = 0;
        }
        foreach (var go in pieces3d)
        {
            if (go.numberComponent.score != max)
            {
                GamePool.Despawn(go);
            }
        }
        GamePool.Spawn_Level_Refresh_Music(this);
        for (int y = 0; y < ydim; y++)
        {
            for (int x = 0; x < xdim; x++)
            {
                // Kept pieces are not respawned, but they still fly back from the button along a
                // random curve, like the new ones.
                if (pieces3d[x, y].numberComponent.score == max)
                {

                }
                else
                {
                    Piece3dType type = (Piece3dType)UnityEngine.Random.Range(0, 3);
                    var piece3d = SpawnPiece(type);
                    piece3d.transform.SetParent(transform, false);
                    pieces3d[x, y] = piece3d.GetComponent<GamePiece3d>();
                    pieces3d[x, y].InitHelp(x, y, type, this);
                    pieces3d[x, y].transform.localScale = Vector3.zero;
                    pieces3d[x, y].transform.localPosition = RefreshButton.transform.localPosition;
                    pieces3d[x, y].numberComponent.SetScore(type);
                    pieces3d[x, y].lineComponet.SetColor();
                    pieces3d[x, y].lineComponet.line = null;
                }
                Vector3 randomV3 = new Vector3(UnityEngine.Random.Range(-360f, 360f), UnityEngine.Random.Range(-520f, 640f), -100);
                Vector3[] paths = new[] { randomV3, pieces3d[x, y].pos };
                pieces3d[x, y].transform.DOLocalPath(paths, time, PathType.CatmullRom, PathMode.Full3D, 10);
                pieces3d[x, y].transform.DOScale(1, time);
            }
        }
        foreach (var go in bgs3d)
        {
            go.transform.DOScale(1, time);
            go.transform.DORotate(new Vector3(0, 0, -360), time, RotateMode.FastBeyond360);
            go.GetComponent<Image>().DOFade(1, time);
        }

        yield return new WaitForSeconds(time);
        // Both assignments send their event in turn, and the board ends in noReady until
        // Click_X2_Button.
        Cur_State = RootState.canPlay;
        Cur_State = RootState.noReady;
        RefreshButton.gameObject.SetActive(false);
        // Reveals the x2 button with a looping finger hint as the next step.
        x2Button.gameObject.SetActive(true);
        my_finger = Instantiate(finger_Prefab, x2Button.transform);
        my_finger.transform.localPosition = new Vector3(0, 0, -100);
        my_finger.transform.DOScale(0.8f, 1f).SetLoops(-1);
    }
}

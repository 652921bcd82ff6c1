/*
 * Runs the merge board: a touch chains orthogonally adjacent pieces of equal type, and releasing
 * merges the chain into one piece whose type follows the chain's score sum. Touches arrive through
 * the DDTouchSingle callback, and a new chain starts only while busy is false. Each board change
 * runs as a coroutine that sets busy, animates, and ends in EndTurn, which clears busy again or
 * pushes the game over scene. Items are paid from GamePref or by a reward ad, then arm a one-tap
 * mode, re-roll the board or undo the last merge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using RENLAVO;
using UnityEngine;
using UnityEngine.UI;

public class Grid : MonoBehaviour
{
    /// <summary>
    /// Types are compared and incremented as numbers, so their order matters; empty comes last and
    /// caps a merge result at num1m.
    /// </summary>
    public enum Piece3dType
    {
        num2, num4, num8, num16, num32, num64, num128, num256, num512,
        num1k, num2k, num4k, num8k, num16k, num32k, num64k, num128k, num256k, num512k,
        num1m,
        empty,
    }

    [Serializable]
    public struct Piece3dPrefab
    {
        public Piece3dType type;
        public GameObject prefab;
    }

    /// <summary>
    /// 回到上一步的记录: 棋盘和分数
    /// </summary>
    public class Record
    {
        /// <summary>
        /// Taken in MouseUp just before a merge; UpStep pops the newest one and hands it to
        /// SetBoard.
        /// </summary>
        public Piece3dType[,] types;
        public int score;
    }

    public static Grid Instance;

    public int xDim = 5;
    public int yDim = 5;
    public Piece3dPrefab[] piece3dPrefabs;
    public GameObject bgCell;
    public AudioClip[] clips;

    /// <summary>
    /// Indexed [column, row] with row 0 at the top; a cell is null only between a removal and its
    /// refill.
    /// </summary>
    public GamePiece3d[,] pieces;
    public List<Record> recordList = new List<Record>();

    private Dictionary<Piece3dType, GameObject> piece3dPrefabDict = new Dictionary<Piece3dType, GameObject>();
    private List<Image> bgList = new List<Image>();
    /// <summary>
    /// fingerList, lineList and PsList_YuanQuan stay index-parallel: entry i of each belongs to the
    /// i-th chained piece, and they are added to and removed from together.
    /// </summary>
    private List<GamePiece3d> fingerList = new List<GamePiece3d>();
    private List<ParticleSystem> lineList = new List<ParticleSystem>();
    private List<ParticleSystem> PsList_YuanQuan = new List<ParticleSystem>();
    private Vector3 center;
    /// <summary>
    /// Cells 110 apart with a hit radius of 50 keep the hit circles from overlapping, so PieceAt
    /// matches at most one piece for any point.
    /// </summary>
    private float cellSize = 110;
    private float radius = 50;
    private float pieceTime = 0.3f;
    private float time = 0.5f;
    private Piece3dType lowType = Piece3dType.num2;
    /// <summary>
    /// Highest merge result so far; it starts at num8, the top of the first random board, so only a
    /// merged num16 or above triggers the surprise effect.
    /// </summary>
    private Piece3dType topType = Piece3dType.num8;
    /// <summary>
    /// True until the first SetBoard reaches EndTurn, so no chain can start before the board
    /// exists.
    /// </summary>
    private bool busy = true;
    /// <summary>
    /// Set by X2Piece or ClearPiece; the next tap on a piece goes to that item instead of starting
    /// a chain.
    /// </summary>
    private bool click_x2;
    private bool click_clear;
    private int curScore;

    public int CurScore
    {
        get
        {
            return curScore;
        }
        // Stores the old score and the saved best on CurrentScore and BestScore, then sends the
        // event without a value, so listeners read CurScore.
        set
        {
            CurrentScore.Instance.BeforeScore = curScore;
            BestScore.Instance.BeforeScore = GamePref.sInstance.BestScore;
            curScore = value;
            DDEvent.SendEvent(GameEventType.CurrentScore_当前分数变更消息);
        }
    }

    private void Awake()
    {
        Instance = this;
        pieces = new GamePiece3d[xDim, yDim];
        center = DDPositionAt.getCenter中心坐标();
        GetComponent<DDTouchSingle>().AddCallback(TouchCallBack);
    }

    void Start()
    {
        DDEvent.SendEvent(GameEventType.GameStart_游戏开始);
        if (My_Global.Instance.Cur_Music_State == MusicBtnState.play)
        {
            DDPool.PlayMusic("Music/level_Bg_music", true);
        }
        foreach (Piece3dPrefab item in piece3dPrefabs)
        {
            piece3dPrefabDict[item.type] = item.prefab;
        }
        for (int y = 0; y < yDim; y++)
        {
            for (int x = 0; x < xDim; x++)
            {
                GameObject bg = Instantiate(bgCell, transform);
                bg.transform.localPosition = (Vector2)GetPosition(x, y);
                bgList.Add(bg.GetComponent<Image>());
            }
        }
        StartCoroutine(SetBoard(NewTypes(Piece3dType.empty)));
    }

    /// <summary>
    /// On the default 5x5 board: x 0 is center.x - 220, x 4 is center.x + 220, and y 0 is center.y
    /// + 220; z stays -100.
    /// </summary>
    public Vector3 GetPosition(int _x, int _y)
    {
        return new Vector3(center.x + (_x - (xDim - 1) / 2f) * cellSize, center.y + ((yDim - 1) / 2f - _y) * cellSize, -100);
    }

    public Vector3 GetEmptyPosition(int _x)
    {
        return GetPosition(_x, -1);
    }

    #region 连线
    private bool TouchCallBack(DDTouch touch)
    {
        // Only a press is gated by busy; moves and releases always pass, and OnMouseMove ignores
        // them when there is no chain.
        if (touch.Phase == TouchPhase.Began && !busy)
        {
            OnMouseDown(touch.Position);
        }
        else if (touch.Phase == TouchPhase.Moved)
        {
            OnMouseMove(touch.Position);
        }
        else if (touch.Phase == TouchPhase.Ended)
        {
            // A single piece on its own is dropped without a merge.
            if (fingerList.Count > 1)
            {
                StartCoroutine(MouseUp());
            }
            else
            {
                TrimChain(0);
            }
        }
        return true;
    }

    private GamePiece3d PieceAt(Vector2 vector2)
    {
        foreach (GamePiece3d piece in pieces)
        {
            if (piece != null && Vector2.Distance(vector2, piece.pos) < radius)
            {
                return piece;
            }
        }
        return null;
    }

    private bool IsNext(GamePiece3d _from, GamePiece3d _to)
    {
        return Mathf.Abs(_from.x - _to.x) + Mathf.Abs(_from.y - _to.y) == 1 && _from.type == _to.type;
    }

    /// <summary>
    /// 六宫格合并判定
    /// </summary>
    private bool IsLoop()
    {
        // Needs n of at least 4, an even n, and the last piece beside the first; then opposite
        // corners must sum alike. For the square (0,0),(1,0),(1,1),(0,1), pieces 0+2 and 1+3 both
        // give (1,1).
        int n = fingerList.Count;
        if (n < 4 || n % 2 != 0 || !IsNext(fingerList[n - 1], fingerList[0]))
        {
            return false;
        }
        return new Vector2(fingerList[0].x + fingerList[n / 2].x, fingerList[0].y + fingerList[n / 2].y) ==
               new Vector2(fingerList[n / 2 - 1].x + fingerList[n - 1].x, fingerList[n / 2 - 1].y + fingerList[n - 1].y);
    }

    private void OnMouseDown(Vector2 vector2)
    {
        GamePiece3d piece = PieceAt(vector2);
        if (piece == null)
        {
            return;
        }
        if (click_x2)
        {
            // A piece of the board's top type can't be doubled; the tap is ignored and x2 stays
            // armed.
            if (piece.type < MaxType())
            {
                StartCoroutine(X2_Animation(piece));
            }
        }
        else if (click_clear)
        {
            StartCoroutine(Clear_Animation(piece));
        }
        else
        {
            AddToChain(piece);
        }
    }

    private void OnMouseMove(Vector2 vector2)
    {
        if (fingerList.Count == 0)
        {
            return;
        }
        GamePiece3d piece = PieceAt(vector2);
        GamePiece3d last = fingerList[fingerList.Count - 1];
        // The newest line runs from the last chained piece to the finger, snapping to an adjacent
        // same-type piece under it.
        Vector3 start = last.pos;
        Vector3 end = (piece != null && IsNext(last, piece)) ? piece.pos : new Vector3(vector2.x, vector2.y, -100);
        ParticleSystem line = lineList[lineList.Count - 1];
        line.transform.localPosition = (start + (end - start) / 2) / 100;
        var muShape = line.shape;
        muShape.box = new Vector3(0, 0, (end - start).magnitude / 100);
        // Angle gives 0 to 180 degrees; flipping it when the end is lower covers the full circle,
        // e.g. straight down gives 270.
        float angle = Vector3.Angle(Vector3.left, (end - start) / 100);
        if ((end - start).y < 0)
        {
            angle = 360f - angle;
        }
        line.transform.localRotation = Quaternion.Euler(angle, 90, 0);

        if (piece == null || piece == last)
        {
            return;
        }
        // Moving back onto chained piece t keeps pieces 0..t; touching the first piece again
        // leaves a closed loop intact.
        int t = fingerList.IndexOf(piece);
        if (t < 0 && IsNext(last, piece))
        {
            AddToChain(piece);
        }
        else if (t >= 0 && !(t == 0 && IsLoop()))
        {
            //返回操作
            TrimChain(t + 1);
            LineSound(t);
        }
    }

    private void AddToChain(GamePiece3d _piece)
    {
        ParticleSystem line = GamePool.SpawnMyPSHelp粒子(this);
        line.transform.localPosition = _piece.pos / 100;
        var muMain = line.main;
        muMain.startColor = _piece.lineComponet.color;
        var muShape = line.shape;
        muShape.box = Vector3.zero;
        ParticleSystem yuanQuan = GamePool.SpawnMyPieceYuanQuan(this);
        yuanQuan.transform.position = _piece.pos / 100;
        var yuanQuanMain = yuanQuan.main;
        yuanQuanMain.startColor = _piece.lineComponet.color;
        fingerList.Add(_piece);
        lineList.Add(line);
        PsList_YuanQuan.Add(yuanQuan);
        int index = fingerList.Count - 1;
        // At indices 3, 6, 9 and so on, the piece gets an effect in one of four colours, stored on
        // it so TrimChain can despawn it.
        if (index >= 3 && index % 3 == 0)
        {
            //6消除特效
            ParticleSystem sixEffect;
            switch (UnityEngine.Random.Range(0, 4))
            {
                case 0: sixEffect = GamePool.SpawnMyEffect_Blue(this); break;
                case 1: sixEffect = GamePool.SpawnMyEffect_Green(this); break;
                case 2: sixEffect = GamePool.SpawnMyEffect_Red(this); break;
                default: sixEffect = GamePool.SpawnMyEffect_Yellow(this); break;
            }
            sixEffect.transform.localPosition = (_piece.pos + new Vector3(0, 0, 50)) / 100;
            _piece.lineComponet.sixEffect = sixEffect;
        }
        LineSound(index);
    }

    private void TrimChain(int _count)
    {
        // _count is how many pieces stay; walking from the end keeps RemoveAt from shifting
        // entries still to be visited.
        for (int i = fingerList.Count - 1; i >= _count; i--)
        {
            LinePiece3d lineComponent = fingerList[i].lineComponet;
            if (lineComponent.sixEffect != null)
            {
                GamePool.Despawn(lineComponent.sixEffect);
                lineComponent.sixEffect = null;
            }
            GamePool.Despawn(lineList[i]);
            GamePool.Despawn(PsList_YuanQuan[i]);
            fingerList.RemoveAt(i);
            lineList.RemoveAt(i);
            PsList_YuanQuan.RemoveAt(i);
        }
    }

    private void LineSound(int _index)
    {
        if (DDPool.GetAudioEnabled())
        {
            var _as = GamePool.SpawnASLineMusic(this);
            // Clamped, so chains longer than the clip list repeat the last clip.
            _as.clip = clips[Mathf.Min(_index, clips.Length - 1)];
            _as.Play();
        }
    }

    private IEnumerator MouseUp()
    {
        busy = true;
        List<GamePiece3d> chain = new List<GamePiece3d>(fingerList);
        TrimChain(0);
        // Recorded before any piece moves, so UpStep returns to the pre-merge board and score.
        recordList.Add(new Record { types = GetTypes(), score = CurScore });
        DDEvent.SendEvent(GameEventType.Upstep_List_添加数据);

        int sum = 0;
        foreach (GamePiece3d piece in chain)
        {
            sum += piece.numberComponent.score;
        }
        CurScore += sum;
        Piece3dType resultType = Piece3dType.num2;
        // Picks the largest t with 4 << t <= sum, kept below empty. For a sum of 12, 4 and 8 pass
        // and 16 fails, giving num8.
        while (resultType + 1 < Piece3dType.empty && (4 << (int)resultType) <= sum)
        {
            resultType++;
        }
        GamePiece3d last = chain[chain.Count - 1];
        foreach (GamePiece3d piece in chain)
        {
            // Each chained piece slides to the last one's cell, where the result spawns after they
            // vanish.
            piece.transform.DOLocalMove(last.pos, pieceTime);
        }
        yield return Vanish(chain.Contains, pieceTime);
        GamePiece3d result = SpawnPiece(last.x, last.y, resultType);
        if (chain.Count >= 4)
        {
            GamePool.Spawn_Level_Star_Music(this);
            var myStar = GamePool.Spawn_Level_MyStar(this);
            myStar.transform.SetParent(result.transform, false);
            myStar.transform.localPosition = Vector3.zero;
            var muMain = myStar.main;
            muMain.startColor = result.lineComponet.color;
        }
        // topType only grows, so this effect plays just for a new highest merge.
        if (resultType > topType)
        {
            topType = resultType;
            GamePool.SpawnASSurpriseMusic(this);
            var fast = GamePool.SpawnMyPSEffect(this);
            fast.transform.SetParent(result.transform);
            fast.transform.localPosition = Vector3.zero;
        }
        else
        {
            GamePool.SpawnASMouseUpMusic(this);
        }
        yield return Settle();
    }
    #endregion

    #region 棋盘
    private GamePiece3d SpawnPiece(int _x, int _y, Piece3dType _type)
    {
        // A negative row makes a piece above the board that isn't stored; the caller stores it in
        // the cell where it lands.
        GamePiece3d piece = Instantiate(piece3dPrefabDict[_type], transform).GetComponent<GamePiece3d>();
        if (_y < 0)
        {
            piece.InitY_1Layer(_x, _type, this);
        }
        else
        {
            piece.Init(_x, _y, _type, this);
            pieces[_x, _y] = piece;
        }
        piece.numberComponent.SetScore(_type);
        piece.lineComponet.SetColor();
        piece.transform.localPosition = piece.pos;
        return piece;
    }

    private Piece3dType RandomType()
    {
        // The int Range excludes 3, so this returns lowType, +1 or +2, which is num2, num4 or num8
        // at first.
        return lowType + UnityEngine.Random.Range(0, 3);
    }

    private Piece3dType MaxType()
    {
        Piece3dType max = Piece3dType.num2;
        foreach (GamePiece3d piece in pieces)
        {
            if (piece != null && piece.type > max)
            {
                max = piece.type;
            }
        }
        return max;
    }

    private Piece3dType[,] GetTypes()
    {
        Piece3dType[,] types = new Piece3dType[xDim, yDim];
        for (int x = 0; x < xDim; x++)
        {
            for (int y = 0; y < yDim; y++)
            {
                // Dereferences every cell, so call it only while the board is full.
                types[x, y] = pieces[x, y].type;
            }
        }
        return types;
    }

    private bool HasMove(Piece3dType[,] _types)
    {
        for (int x = 0; x < xDim; x++)
        {
            for (int y = 0; y < yDim; y++)
            {
                // Checking the right and lower neighbours tests each adjacent pair once.
                if ((x + 1 < xDim && _types[x, y] == _types[x + 1, y]) || (y + 1 < yDim && _types[x, y] == _types[x, y + 1]))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 新的一盘: _keep类型的棋子保留, 其余随机, 保证有一步可走 (保留的棋子挡住所有走法时也重排)
    /// </summary>
    private Piece3dType[,] NewTypes(Piece3dType _keep)
    {
        Piece3dType[,] types = new Piece3dType[xDim, yDim];
        // The first pass always runs, and later ones run until a move exists; from try 100 on,
        // kept pieces are re-rolled too.
        for (int tries = 0; tries == 0 || !HasMove(types); tries++)
        {
            for (int x = 0; x < xDim; x++)
            {
                for (int y = 0; y < yDim; y++)
                {
                    types[x, y] = (tries < 100 && pieces[x, y] != null && pieces[x, y].type == _keep) ? _keep : RandomType();
                }
            }
        }
        return types;
    }

    private IEnumerator SetBoard(Piece3dType[,] _types)
    {
        busy = true;
        // Cells already holding the target type stay; only differing pieces shrink away and are
        // regrown.
        yield return Vanish(piece => piece.type != _types[piece.x, piece.y], time);
        for (int x = 0; x < xDim; x++)
        {
            for (int y = 0; y < yDim; y++)
            {
                if (pieces[x, y] == null)
                {
                    GamePiece3d piece = SpawnPiece(x, y, _types[x, y]);
                    piece.transform.localScale = Vector3.zero;
                    piece.transform.DOScale(1, time);
                }
            }
        }
        yield return new WaitForSeconds(time);
        EndTurn();
    }

    /// <summary>
    /// 符合条件的棋子缩小后移除
    /// </summary>
    private IEnumerator Vanish(Predicate<GamePiece3d> _which, float _time)
    {
        // Pieces keep their cells during the shrink and are cleared only after it.
        var gone = new List<GamePiece3d>();
        foreach (GamePiece3d piece in pieces)
        {
            if (piece != null && _which(piece))
            {
                piece.transform.DOScale(0, _time);
                gone.Add(piece);
            }
        }
        yield return new WaitForSeconds(_time);
        foreach (GamePiece3d piece in gone)
        {
            pieces[piece.x, piece.y] = null;
            Destroy(piece.gameObject);
        }
    }

    /// <summary>
    /// 下落, 顶部生成新棋子
    /// </summary>
    private void Fill()
    {
        for (int x = 0; x < xDim; x++)
        {
            // empty is the lowest unfilled row. In a column with row 3 empty, row 4 stays, rows 2,
            // 1 and 0 drop one row each, and a new piece fills row 0.
            int empty = yDim - 1;
            for (int y = yDim - 1; y >= 0; y--)
            {
                GamePiece3d piece = pieces[x, y];
                if (piece != null)
                {
                    // Clearing first matters when empty equals y; otherwise the piece would be
                    // nulled out of its own cell.
                    pieces[x, y] = null;
                    pieces[x, empty] = piece;
                    if (empty != y)
                    {
                        piece.moveComponent.Move(x, empty);
                    }
                    empty--;
                }
            }
            for (; empty >= 0; empty--)
            {
                // Each new piece is spawned at row -1 and moved down; the first spawn takes the
                // lowest vacant row.
                GamePiece3d piece = SpawnPiece(x, -1, RandomType());
                piece.moveComponent.Move(x, empty);
                pieces[x, empty] = piece;
            }
        }
    }

    private IEnumerator Settle()
    {
        Fill();
        yield return new WaitForSeconds(pieceTime);
        // A gap of nine or more steps between the highest type and lowType levels up: with lowType
        // num2, a num1k removes every num2, lowType becomes num4, and the board refills.
        while (MaxType() - lowType >= 9)
        {
            //升级: 最小的数字离开
            yield return Vanish(piece => piece.type == lowType, pieceTime);
            lowType++;
            DDEvent.SendEvent(GameEventType.LevelUp_游戏升级);
            Fill();
            DDEvent.SendEvent(GameEventType.LevelUp_Piece_下落事件);
            yield return new WaitForSeconds(pieceTime);
        }
        EndTurn();
    }

    private void EndTurn()
    {
        // On game over busy stays true, so the board takes no more input.
        if (HasMove(GetTypes()))
        {
            busy = false;
            return;
        }
        DDEvent.SendEvent(GameEventType.GameOver_游戏结束);
        foreach (Image bg in bgList)
        {
            bg.DOFade(0, time);
        }
        DDLoadLevel.PushScene("gameover");
    }

    /// <summary>
    /// Continues after game over by re-rolling the board, with no item charged.
    /// </summary>
    public void Click_Continue()
    {
        Refresh();
    }

    /// <summary>
    /// Undoes EndTurn's fade of the background cells.
    /// </summary>
    public void ReinstateBgFade()
    {
        foreach (Image bg in bgList)
        {
            bg.DOFade(1, time);
        }
    }
    #endregion

    #region 道具
    private void UseItem(Func<int> _getCount, Action<int> _setCount, Action _action)
    {
        // While a turn runs or an item tap is pending, nothing happens, not even the button sound.
        if (busy || click_x2 || click_clear)
        {
            return;
        }
        GamePool.SpawnButtonAudio(this);
        // Stock is spent and saved first; with none left, a reward ad runs the action only on
        // success and leaves the count unchanged.
        if (_getCount() > 0)
        {
            _setCount(_getCount() - 1);
            GamePref.sInstance.Save();
            _action();
        }
        else
        {
            DDAd.sInstance.RewardAdShow((bool success) =>
            {
                if (success)
                {
                    _action();
                }
            });
        }
    }

    public void X2Piece()
    {
        UseItem(() => GamePref.sInstance.X2, (_count) => GamePref.sInstance.X2 = _count, () => click_x2 = true);
    }

    public void ClearPiece()
    {
        UseItem(() => GamePref.sInstance.ClearOne, (_count) => GamePref.sInstance.ClearOne = _count, () => click_clear = true);
    }

    public void RefreshOneGrid()
    {
        UseItem(() => GamePref.sInstance.RefreshOneGrid, (_count) => GamePref.sInstance.RefreshOneGrid = _count, Refresh);
    }

    public void UpStep()
    {
        // Refused before any item or ad is charged.
        if (recordList.Count == 0)
        {
            return;
        }
        UseItem(() => GamePref.sInstance.UpStep, (_count) => GamePref.sInstance.UpStep = _count, () =>
        {
            // Restores the newest record's score and board; SetBoard swaps only the cells that
            // differ.
            Record record = recordList[recordList.Count - 1];
            recordList.RemoveAt(recordList.Count - 1);
            CurScore = record.score;
            StartCoroutine(SetBoard(record.types));
        });
    }

    private void Refresh()
    {
        GamePool.Spawn_Level_Refresh_Music(this);
        Piece3dType max = MaxType();
        // If the highest type is above num8, all its pieces stay and the rest re-roll; otherwise
        // empty is passed as the kept type.
        StartCoroutine(SetBoard(NewTypes(max > Piece3dType.num8 ? max : Piece3dType.empty)));
    }

    private IEnumerator X2_Animation(GamePiece3d _piece)
    {
        busy = true;
        click_x2 = false;
        GamePool.Spawn_Level_X2_Music(this);
        var ps = GamePool.SpawnMyX2Effect_Green(this);
        ps.transform.localPosition = _piece.pos / 100 + new Vector3(0, 0, -1);
        var ps_main = ps.main;
        ps_main.startColor = _piece.lineComponet.color;
        yield return Vanish(piece => piece == _piece, time);
        // The new piece takes the same cell with the next type; no cell is left empty, so the turn
        // ends without Settle.
        GamePiece3d piece = SpawnPiece(_piece.x, _piece.y, _piece.type + 1);
        var ps_child = ps.GetComponentsInChildren<ParticleSystem>();
        // Entries from index 1 take the new piece's colour; entry 0 keeps the old colour set
        // above.
        for (int i = 1; i < ps_child.Length; i++)
        {
            var ps_child_main = ps_child[i].main;
            ps_child_main.startColor = piece.lineComponet.color;
        }
        piece.transform.localScale = Vector3.zero;
        piece.transform.DOScale(1, time).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(time);
        EndTurn();
    }

    private IEnumerator Clear_Animation(GamePiece3d _piece)
    {
        busy = true;
        click_clear = false;
        float needTime = 0.08f;
        _piece.transform.DOScaleY(0.2f, needTime);
        _piece.transform.DOScaleX(2f, needTime);
        _piece.transform.DOLocalMoveY(_piece.pos.y - 30, needTime);
        var ps = GamePool.SpawnMySmoke(this);
        ps.transform.position = (_piece.pos + new Vector3(0, -40, 0)) / 100;
        ps.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 90));
        yield return new WaitForSeconds(needTime);
        var ps_boom = GamePool.SpawnMyPS1000tBoom(this);
        ps_boom.transform.position = (_piece.pos + new Vector3(0, -40, 0)) / 100;
        ps_boom.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
        var boomMain = ps_boom.main;
        boomMain.startColor = _piece.lineComponet.color;
        GamePool.SpawnAS1000tBoom(this);
        // The piece is removed directly, not through Vanish; Settle then drops the column above
        // into the gap.
        pieces[_piece.x, _piece.y] = null;
        Destroy(_piece.gameObject);
        yield return Settle();
    }
    #endregion
}

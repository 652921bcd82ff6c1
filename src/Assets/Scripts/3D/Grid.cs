using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using RENLAVO;
using UnityEngine;
using UnityEngine.UI;

public class Grid : MonoBehaviour
{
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
        public Piece3dType[,] types;
        public int score;
    }

    public static Grid Instance;

    public int xDim = 5;
    public int yDim = 5;
    public Piece3dPrefab[] piece3dPrefabs;
    public GameObject bgCell;
    public AudioClip[] clips;

    public GamePiece3d[,] pieces;
    public List<Record> recordList = new List<Record>();

    private Dictionary<Piece3dType, GameObject> mPrefabs = new Dictionary<Piece3dType, GameObject>();
    private List<Image> mBgs = new List<Image>();
    private List<GamePiece3d> mChain = new List<GamePiece3d>();
    private List<ParticleSystem> mLines = new List<ParticleSystem>();
    private List<ParticleSystem> mCircles = new List<ParticleSystem>();
    private Vector3 mCenter;
    private float mCellSize = 110;
    private float mRadius = 50;
    private float mPieceTime = 0.3f;
    private float mTime = 0.5f;
    private Piece3dType mLowType = Piece3dType.num2;
    private Piece3dType mTopType = Piece3dType.num8;
    private bool mBusy = true;
    private bool mClickX2;
    private bool mClickClear;
    private int mCurScore;

    public int CurScore
    {
        get
        {
            return mCurScore;
        }
        set
        {
            CurrentScore.Instance.BeforeScore = mCurScore;
            BestScore.Instance.BeforeScore = mCurScore;
            mCurScore = value;
            DDEvent.SendEvent(GameEventType.CurrentScore_当前分数变更消息);
        }
    }

    private void Awake()
    {
        Instance = this;
        pieces = new GamePiece3d[xDim, yDim];
        mCenter = DDPositionAt.getCenter中心坐标();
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
            mPrefabs[item.type] = item.prefab;
        }
        for (int y = 0; y < yDim; y++)
        {
            for (int x = 0; x < xDim; x++)
            {
                GameObject bg = Instantiate(bgCell, transform);
                bg.transform.localPosition = (Vector2)GetPosition(x, y);
                mBgs.Add(bg.GetComponent<Image>());
            }
        }
        StartCoroutine(SetBoard(NewTypes(Piece3dType.empty)));
    }

    public Vector3 GetPosition(int aX, int aY)
    {
        return new Vector3(mCenter.x + (aX - (xDim - 1) / 2f) * mCellSize, mCenter.y + ((yDim - 1) / 2f - aY) * mCellSize, -100);
    }

    public Vector3 GetEmptyPosition(int aX)
    {
        return GetPosition(aX, -1);
    }

    #region 连线
    private bool TouchCallBack(DDTouch aTouch)
    {
        if (aTouch.Phase == TouchPhase.Began && !mBusy)
        {
            OnMouseDown(aTouch.Position);
        }
        else if (aTouch.Phase == TouchPhase.Moved)
        {
            OnMouseMove(aTouch.Position);
        }
        else if (aTouch.Phase == TouchPhase.Ended)
        {
            if (mChain.Count > 1)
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

    private GamePiece3d PieceAt(Vector2 aPosition)
    {
        foreach (GamePiece3d piece in pieces)
        {
            if (piece != null && Vector2.Distance(aPosition, piece.pos) < mRadius)
            {
                return piece;
            }
        }
        return null;
    }

    private bool IsNext(GamePiece3d aFrom, GamePiece3d aTo)
    {
        return Mathf.Abs(aFrom.x - aTo.x) + Mathf.Abs(aFrom.y - aTo.y) == 1 && aFrom.type == aTo.type;
    }

    /// <summary>
    /// 六宫格合并判定
    /// </summary>
    private bool IsLoop()
    {
        int n = mChain.Count;
        if (n < 4 || n % 2 != 0 || !IsNext(mChain[n - 1], mChain[0]))
        {
            return false;
        }
        return new Vector2(mChain[0].x + mChain[n / 2].x, mChain[0].y + mChain[n / 2].y) ==
               new Vector2(mChain[n / 2 - 1].x + mChain[n - 1].x, mChain[n / 2 - 1].y + mChain[n - 1].y);
    }

    private void OnMouseDown(Vector2 aPosition)
    {
        GamePiece3d piece = PieceAt(aPosition);
        if (piece == null)
        {
            return;
        }
        if (mClickX2)
        {
            if (piece.type < MaxType())
            {
                StartCoroutine(X2_Animation(piece));
            }
        }
        else if (mClickClear)
        {
            StartCoroutine(Clear_Animation(piece));
        }
        else
        {
            AddToChain(piece);
        }
    }

    private void OnMouseMove(Vector2 aPosition)
    {
        if (mChain.Count == 0)
        {
            return;
        }
        GamePiece3d piece = PieceAt(aPosition);
        GamePiece3d last = mChain[mChain.Count - 1];
        Vector3 start = last.pos;
        Vector3 end = (piece != null && IsNext(last, piece)) ? piece.pos : new Vector3(aPosition.x, aPosition.y, -100);
        ParticleSystem line = mLines[mLines.Count - 1];
        line.transform.localPosition = (start + (end - start) / 2) / 100;
        var muShape = line.shape;
        muShape.box = new Vector3(0, 0, (end - start).magnitude / 100);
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
        int t = mChain.IndexOf(piece);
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

    private void AddToChain(GamePiece3d aPiece)
    {
        ParticleSystem line = GamePool.SpawnMyPSHelp粒子(this);
        line.transform.localPosition = aPiece.pos / 100;
        var muMain = line.main;
        muMain.startColor = aPiece.lineComponet.color;
        var muShape = line.shape;
        muShape.box = Vector3.zero;
        ParticleSystem yuanQuan = GamePool.SpawnMyPieceYuanQuan(this);
        yuanQuan.transform.position = aPiece.pos / 100;
        var yuanQuanMain = yuanQuan.main;
        yuanQuanMain.startColor = aPiece.lineComponet.color;
        mChain.Add(aPiece);
        mLines.Add(line);
        mCircles.Add(yuanQuan);
        int index = mChain.Count - 1;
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
            sixEffect.transform.localPosition = (aPiece.pos + new Vector3(0, 0, 50)) / 100;
            aPiece.lineComponet.sixEffect = sixEffect;
        }
        LineSound(index);
    }

    private void TrimChain(int aCount)
    {
        for (int i = mChain.Count - 1; i >= aCount; i--)
        {
            LinePiece3d lineComponent = mChain[i].lineComponet;
            if (lineComponent.sixEffect != null)
            {
                GamePool.Despawn(lineComponent.sixEffect);
                lineComponent.sixEffect = null;
            }
            GamePool.Despawn(mLines[i]);
            GamePool.Despawn(mCircles[i]);
            mChain.RemoveAt(i);
            mLines.RemoveAt(i);
            mCircles.RemoveAt(i);
        }
    }

    private void LineSound(int aIndex)
    {
        if (DDPool.GetAudioEnabled())
        {
            var _as = GamePool.SpawnASLineMusic(this);
            _as.clip = clips[Mathf.Min(aIndex, clips.Length - 1)];
            _as.Play();
        }
    }

    private IEnumerator MouseUp()
    {
        mBusy = true;
        List<GamePiece3d> chain = new List<GamePiece3d>(mChain);
        TrimChain(0);
        recordList.Add(new Record { types = GetTypes(), score = CurScore });
        DDEvent.SendEvent(GameEventType.Upstep_List_添加数据);

        int sum = 0;
        foreach (GamePiece3d piece in chain)
        {
            sum += piece.numberComponent.score;
        }
        CurScore += sum;
        Piece3dType resultType = Piece3dType.num2;
        while (resultType + 1 < Piece3dType.empty && (4 << (int)resultType) <= sum)
        {
            resultType++;
        }
        GamePiece3d last = chain[chain.Count - 1];
        foreach (GamePiece3d piece in chain)
        {
            piece.transform.DOLocalMove(last.pos, mPieceTime);
        }
        yield return Vanish(chain.Contains, mPieceTime);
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
        if (resultType > mTopType)
        {
            mTopType = resultType;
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
    private GamePiece3d SpawnPiece(int aX, int aY, Piece3dType aType)
    {
        GamePiece3d piece = Instantiate(mPrefabs[aType], transform).GetComponent<GamePiece3d>();
        if (aY < 0)
        {
            piece.InitY_1Layer(aX, aType, this);
        }
        else
        {
            piece.Init(aX, aY, aType, this);
            pieces[aX, aY] = piece;
        }
        piece.numberComponent.SetScore(aType);
        piece.lineComponet.SetColor();
        piece.transform.localPosition = piece.pos;
        return piece;
    }

    private Piece3dType RandomType()
    {
        return mLowType + UnityEngine.Random.Range(0, 3);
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
                types[x, y] = pieces[x, y].type;
            }
        }
        return types;
    }

    private bool HasMove(Piece3dType[,] aTypes)
    {
        for (int x = 0; x < xDim; x++)
        {
            for (int y = 0; y < yDim; y++)
            {
                if ((x + 1 < xDim && aTypes[x, y] == aTypes[x + 1, y]) || (y + 1 < yDim && aTypes[x, y] == aTypes[x, y + 1]))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 新的一盘: aKeep类型的棋子保留, 其余随机, 保证有一步可走 (保留的棋子挡住所有走法时也重排)
    /// </summary>
    private Piece3dType[,] NewTypes(Piece3dType aKeep)
    {
        Piece3dType[,] types = new Piece3dType[xDim, yDim];
        for (int tries = 0; tries == 0 || !HasMove(types); tries++)
        {
            for (int x = 0; x < xDim; x++)
            {
                for (int y = 0; y < yDim; y++)
                {
                    types[x, y] = (tries < 100 && pieces[x, y] != null && pieces[x, y].type == aKeep) ? aKeep : RandomType();
                }
            }
        }
        return types;
    }

    private IEnumerator SetBoard(Piece3dType[,] aTypes)
    {
        mBusy = true;
        yield return Vanish(piece => piece.type != aTypes[piece.x, piece.y], mTime);
        for (int x = 0; x < xDim; x++)
        {
            for (int y = 0; y < yDim; y++)
            {
                if (pieces[x, y] == null)
                {
                    GamePiece3d piece = SpawnPiece(x, y, aTypes[x, y]);
                    piece.transform.localScale = Vector3.zero;
                    piece.transform.DOScale(1, mTime);
                }
            }
        }
        yield return new WaitForSeconds(mTime);
        EndTurn();
    }

    /// <summary>
    /// 符合条件的棋子缩小后移除
    /// </summary>
    private IEnumerator Vanish(Predicate<GamePiece3d> aWhich, float aTime)
    {
        var gone = new List<GamePiece3d>();
        foreach (GamePiece3d piece in pieces)
        {
            if (piece != null && aWhich(piece))
            {
                piece.transform.DOScale(0, aTime);
                gone.Add(piece);
            }
        }
        yield return new WaitForSeconds(aTime);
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
            int empty = yDim - 1;
            for (int y = yDim - 1; y >= 0; y--)
            {
                GamePiece3d piece = pieces[x, y];
                if (piece != null)
                {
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
                GamePiece3d piece = SpawnPiece(x, -1, RandomType());
                piece.moveComponent.Move(x, empty);
                pieces[x, empty] = piece;
            }
        }
    }

    private IEnumerator Settle()
    {
        Fill();
        yield return new WaitForSeconds(mPieceTime);
        while (MaxType() - mLowType >= 9)
        {
            //升级: 最小的数字离开
            yield return Vanish(piece => piece.type == mLowType, mPieceTime);
            mLowType++;
            DDEvent.SendEvent(GameEventType.LevelUp_游戏升级);
            Fill();
            DDEvent.SendEvent(GameEventType.LevelUp_Piece_下落事件);
            yield return new WaitForSeconds(mPieceTime);
        }
        EndTurn();
    }

    private void EndTurn()
    {
        if (HasMove(GetTypes()))
        {
            mBusy = false;
            return;
        }
        DDEvent.SendEvent(GameEventType.GameOver_游戏结束);
        foreach (Image bg in mBgs)
        {
            bg.DOFade(0, mTime);
        }
        DDLoadLevel.PushScene("gameover");
    }

    public void Click_Continue()
    {
        Refresh();
    }

    public void ReinstateBgFade()
    {
        foreach (Image bg in mBgs)
        {
            bg.DOFade(1, mTime);
        }
    }
    #endregion

    #region 道具
    private void UseItem(Func<int> aGetCount, Action<int> aSetCount, Action aAction)
    {
        if (mBusy || mClickX2 || mClickClear)
        {
            return;
        }
        GamePool.SpawnButtonAudio(this);
        if (aGetCount() > 0)
        {
            aSetCount(aGetCount() - 1);
            GamePref.sInstance.Save();
            aAction();
        }
        else
        {
            DDAd.sInstance.RewardAdShow((bool aSuccess) =>
            {
                if (aSuccess)
                {
                    aAction();
                }
            });
        }
    }

    public void X2Piece()
    {
        UseItem(() => GamePref.sInstance.X2, (aCount) => GamePref.sInstance.X2 = aCount, () => mClickX2 = true);
    }

    public void ClearPiece()
    {
        UseItem(() => GamePref.sInstance.ClearOne, (aCount) => GamePref.sInstance.ClearOne = aCount, () => mClickClear = true);
    }

    public void RefreshOneGrid()
    {
        UseItem(() => GamePref.sInstance.RefreshOneGrid, (aCount) => GamePref.sInstance.RefreshOneGrid = aCount, Refresh);
    }

    public void UpStep()
    {
        if (recordList.Count == 0)
        {
            return;
        }
        UseItem(() => GamePref.sInstance.UpStep, (aCount) => GamePref.sInstance.UpStep = aCount, () =>
        {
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
        StartCoroutine(SetBoard(NewTypes(max > Piece3dType.num8 ? max : Piece3dType.empty)));
    }

    private IEnumerator X2_Animation(GamePiece3d aPiece)
    {
        mBusy = true;
        mClickX2 = false;
        GamePool.Spawn_Level_X2_Music(this);
        var ps = GamePool.SpawnMyX2Effect_Green(this);
        ps.transform.localPosition = aPiece.pos / 100 + new Vector3(0, 0, -1);
        var ps_main = ps.main;
        ps_main.startColor = aPiece.lineComponet.color;
        yield return Vanish(piece => piece == aPiece, mTime);
        GamePiece3d piece = SpawnPiece(aPiece.x, aPiece.y, aPiece.type + 1);
        var ps_child = ps.GetComponentsInChildren<ParticleSystem>();
        for (int i = 1; i < ps_child.Length; i++)
        {
            var ps_child_main = ps_child[i].main;
            ps_child_main.startColor = piece.lineComponet.color;
        }
        piece.transform.localScale = Vector3.zero;
        piece.transform.DOScale(1, mTime).SetEase(Ease.InOutSine);
        yield return new WaitForSeconds(mTime);
        EndTurn();
    }

    private IEnumerator Clear_Animation(GamePiece3d aPiece)
    {
        mBusy = true;
        mClickClear = false;
        float needTime = 0.08f;
        aPiece.transform.DOScaleY(0.2f, needTime);
        aPiece.transform.DOScaleX(2f, needTime);
        aPiece.transform.DOLocalMoveY(aPiece.pos.y - 30, needTime);
        var ps = GamePool.SpawnMySmoke(this);
        ps.transform.position = (aPiece.pos + new Vector3(0, -40, 0)) / 100;
        ps.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 90));
        yield return new WaitForSeconds(needTime);
        var ps_boom = GamePool.SpawnMyPS1000tBoom(this);
        ps_boom.transform.position = (aPiece.pos + new Vector3(0, -40, 0)) / 100;
        ps_boom.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
        var m_ps = ps_boom.main;
        m_ps.startColor = aPiece.lineComponet.color;
        GamePool.SpawnAS1000tBoom(this);
        pieces[aPiece.x, aPiece.y] = null;
        Destroy(aPiece.gameObject);
        yield return Settle();
    }
    #endregion
}

/*
 * Reads and writes the player's saved values in PlayerPrefs through one lazily created instance.
 * The day slots D1 to D7 and the tutorial flag default to -1; the item counts, silver coins and
 * best score default to 0. Setters of the counts, coins and best score go through SetAndSend,
 * which writes the key and then sends a DDEvent carrying the new value, while the other setters
 * write silently. Save forces the pending writes to disk.
 */
using UnityEngine;
using RENLAVO;

// 存档（PlayerPrefs）：签到日期、道具数量、银币、最高分、新手引导
public class GamePref
{
    /// <summary>
    /// Made on first read of sInstance; it holds no data itself, so every property read goes
    /// straight to PlayerPrefs.
    /// </summary>
    private static GamePref _sInstance = null;
    public static GamePref sInstance
    {
        get
        {
            if (_sInstance == null)
            {
                _sInstance = new GamePref();
            }
            return _sInstance;
        }
    }

    // 签到日期（年月日，yyyyMMdd），-1 为未签
    public static int Today { get { return int.Parse(System.DateTime.Now.ToString("yyyyMMdd")); } }

    public int D1 { get { return PlayerPrefs.GetInt("D1", -1); } set { PlayerPrefs.SetInt("D1", value); } }
    public int D2 { get { return PlayerPrefs.GetInt("D2", -1); } set { PlayerPrefs.SetInt("D2", value); } }
    public int D3 { get { return PlayerPrefs.GetInt("D3", -1); } set { PlayerPrefs.SetInt("D3", value); } }
    public int D4 { get { return PlayerPrefs.GetInt("D4", -1); } set { PlayerPrefs.SetInt("D4", value); } }
    public int D5 { get { return PlayerPrefs.GetInt("D5", -1); } set { PlayerPrefs.SetInt("D5", value); } }
    public int D6 { get { return PlayerPrefs.GetInt("D6", -1); } set { PlayerPrefs.SetInt("D6", value); } }
    public int D7 { get { return PlayerPrefs.GetInt("D7", -1); } set { PlayerPrefs.SetInt("D7", value); } }

    public int X2
    {
        get { return PlayerPrefs.GetInt("X2", 0); }
        set { SetAndSend("X2", value, GameEventType.X2_道具数量变更消息); }
    }

    public int ClearOne
    {
        get { return PlayerPrefs.GetInt("ClearOne", 0); }
        set { SetAndSend("ClearOne", value, GameEventType.Clear消除_道具数量变更消息); }
    }

    public int RefreshOneGrid
    {
        get { return PlayerPrefs.GetInt("RefreshOneGrid", 0); }
        set { SetAndSend("RefreshOneGrid", value, GameEventType.Refresh刷新_道具数量变更消息); }
    }

    public int UpStep
    {
        get { return PlayerPrefs.GetInt("UpStep", 0); }
        set { SetAndSend("UpStep", value, GameEventType.Upstep_回到上一步道具数量变更); }
    }

    public int YB银币
    {
        get { return PlayerPrefs.GetInt("YB银币", 0); }
        set { SetAndSend("YB银币", value, GameEventType.YB_银币值变更消息); }
    }

    public int BestScore
    {
        get { return PlayerPrefs.GetInt("BestScore", 0); }
        set { SetAndSend("BestScore", value, GameEventType.BestScore_最高分变更消息); }
    }

    // -1：还没完成新手引导
    public int Enter_新手引导
    {
        get { return PlayerPrefs.GetInt("Enter_新手引导", -1); }
        set { PlayerPrefs.SetInt("Enter_新手引导", value); }
    }

    /// <summary>
    /// Writes before sending, so a listener that reads the property back already sees aValue.
    /// </summary>
    private void SetAndSend(string aKey, int aValue, GameEventType aEventType)
    {
        PlayerPrefs.SetInt(aKey, aValue);
        DDEvent.SendEvent(aEventType, aValue);
    }

    /// <summary>
    /// Flushes pending PlayerPrefs writes to disk; Grid calls it right after spending an item.
    /// </summary>
    public void Save()
    {
        PlayerPrefs.Save();
    }
}

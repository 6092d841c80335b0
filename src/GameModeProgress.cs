/*
 * Keeps a level and an upgrade score for each of the five game modes in PlayerPrefs and moves them
 * forward as score is earned. One shared instance is built on first access and seeds any missing
 * keys. Every getter and writer goes straight to PlayerPrefs, so nothing is cached in memory. The
 * score that finishes a level is the level times 500. AddUpgradeScore is the only public path that
 * changes stored progress.
 */
using UnityEngine;

public class GameModeProgress {
    /// <summary>
    /// Last level; at this level the score is capped at its requirement instead of rolling over.
    /// </summary>
    public const int MaxUpgradeLevel = 50;
    /// <summary>
    /// Stored key names. The key text differs from the field names for the multi and combo modes,
    /// and renaming a key strands progress already saved under the old name.
    /// </summary>
    const string m_timeModeLevel = "TimeModeLevel", m_multModeLevel = "SurviveModeLevel", m_countModeLevel = "CountModeLevel", m_comboModeLevel = "EndlessModeLevel", m_bounceModeLevel = "BounceModeLevel";
    const string m_timeModeScore = "TimeModeUpgradeScore",m_multModeScore = "SurviveModeUpgradeScore",m_countModeScore = "CountModeUpgradeScore",m_comboModeScore = "EndlessModeUpgradeScore",m_bounceModeScore = "BounceModeUpgradeScore";

    /// <summary>
    /// Created on the first read of instance; every caller shares it.
    /// </summary>
    static GameModeProgress m_instant;
    /// <summary>
    /// Writes only keys that are absent (levels start at 1, scores at 0), so saved progress is
    /// never overwritten.
    /// </summary>
    GameModeProgress()
    {
        string[] levelProperty = new string[] { m_timeModeLevel, m_multModeLevel, m_countModeLevel, m_comboModeLevel, m_bounceModeLevel };
        string[] upgradeProperty = new string[] { m_timeModeScore, m_multModeScore, m_countModeScore, m_comboModeScore, m_bounceModeScore };
        for (int i = 0; i < levelProperty.Length; i++)
        {
            if (!PlayerPrefs.HasKey(levelProperty[i]))
            {
                PlayerPrefs.SetInt(levelProperty[i], 1);
            }
        }
        for (int i = 0; i < upgradeProperty.Length; i++)
        {
            if (!PlayerPrefs.HasKey(upgradeProperty[i]))
            {
                PlayerPrefs.SetInt(upgradeProperty[i], 0);
            }
        }
    }
    public int timeModeLevel
    {
        get
        {
            return PlayerPrefs.GetInt(m_timeModeLevel);
        }
    }
    public int multiModeLevel
    {
        get
        {
            return PlayerPrefs.GetInt(m_multModeLevel);
        }
    }
    public int countModeLevel
    {
        get
        {
            return PlayerPrefs.GetInt(m_countModeLevel);
        }
    }
    public int endlessModeLevel
    {
        get
        {
            return PlayerPrefs.GetInt(m_comboModeLevel);
        }
    }
    public int bounceModeLevel
    {
        get
        {
            return PlayerPrefs.GetInt(m_bounceModeLevel);
        }
    }

    public static GameModeProgress instance
    {
        get
        {
            if (m_instant == null)
            {
                m_instant = new GameModeProgress();
            }
            return m_instant;
        }
    }
    /// <summary>
    /// Level times 500: level 1 needs 500 and level 50 needs 25000.
    /// </summary>
    public int GetRequiredScore(GameMode mode)
    {
        int baseNum = 500;
        int times = GetLevel(mode);
        return times * baseNum;
    }
    public int GetRemainingUpgradeScore(GameMode mode, int current)
    {
        int requireScore = GetRequiredScore(mode);
        int currentScore = GetUpgradeScore(mode);
        // The result is half of the remaining gap, rounded up. For example, level 3 needs 1500;
        // with 401 stored the gap is 1099, half is 549, and the odd remainder adds 1, giving 550.
        int nextLevelRequireScore = requireScore - currentScore;
        int addiction = nextLevelRequireScore / 2;
        if ((nextLevelRequireScore % 2) > 0)
        {
            addiction++;
        }
        return addiction;
    }
    /// <summary>
    /// 当前游戏模式的升级进度值  
    /// </summary>
    public int GetUpgradeScore(GameMode mode)
    {
        int current = 0;
        // An unknown mode matches no key and yields 0.
        switch (mode)
        {
            case GameMode.TimeMode:
                current = PlayerPrefs.GetInt(m_timeModeScore);
                break;
            case GameMode.MultiMode:
                current = PlayerPrefs.GetInt(m_multModeScore);
                break;
            case GameMode.CountMode:
                current = PlayerPrefs.GetInt(m_countModeScore);
                break;
            case GameMode.EndlessMode:
                current = PlayerPrefs.GetInt(m_comboModeScore);
                break;
            case GameMode.BounceMode:
                current = PlayerPrefs.GetInt(m_bounceModeScore);
                break;
            default:
                break;
        }
        return current;
    }
    /// <summary>
    /// 当前游戏模式的等级 
    /// </summary>
    public int GetLevel(GameMode mode)
    {
        switch (mode)
        {
            case GameMode.TimeMode:
                return PlayerPrefs.GetInt(m_timeModeLevel);
            case GameMode.MultiMode:
                return PlayerPrefs.GetInt(m_multModeLevel);
            case GameMode.CountMode:
                return PlayerPrefs.GetInt(m_countModeLevel);
            case GameMode.EndlessMode:
                return PlayerPrefs.GetInt(m_comboModeLevel);
            case GameMode.BounceMode:
                return PlayerPrefs.GetInt(m_bounceModeLevel);
            // An unknown mode falls back to the time mode's level.
            default:
                return PlayerPrefs.GetInt(m_timeModeLevel);
        }
    }
    public bool IsFullyUpgraded(GameMode mode)
    {
        // Full means the last level with a score exactly at its requirement, the state that
        // AddUpgradeScore pins at the top.
        if (GetLevel(mode) == MaxUpgradeLevel && GetUpgradeScore(mode)== GetRequiredScore(mode))
            return true;
        return false;
    }
    /// <summary>
    /// Raw writer used only by AddUpgradeScore; an unknown mode writes nothing.
    /// </summary>
    void UpgradeLevel(GameMode mode, int Value)
    {
        switch (mode)
        {
            case GameMode.TimeMode:
                PlayerPrefs.SetInt(m_timeModeLevel, Value);
                break;
            case GameMode.MultiMode:
                PlayerPrefs.SetInt(m_multModeLevel, Value);
                break;
            case GameMode.CountMode:
                PlayerPrefs.SetInt(m_countModeLevel , Value);
                break;
            case GameMode.EndlessMode:
                PlayerPrefs.SetInt(m_comboModeLevel , Value);
                break;
            case GameMode.BounceMode:
                PlayerPrefs.SetInt(m_bounceModeLevel , Value);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Raw score writer with no range checks; an unknown mode writes nothing.
    /// </summary>
    void UpgradeCurrentScore(GameMode mode, int score)
    {
        switch (mode)
        {
            case GameMode.TimeMode:
                PlayerPrefs.SetInt(m_timeModeScore, score);
                break;
            case GameMode.MultiMode:
                PlayerPrefs.SetInt(m_multModeScore, score);
                break;
            case GameMode.CountMode:
                PlayerPrefs.SetInt(m_countModeScore, score);
                break;
            case GameMode.EndlessMode:
                PlayerPrefs.SetInt(m_comboModeScore, score);
                break;
            case GameMode.BounceMode:
                PlayerPrefs.SetInt(m_bounceModeScore, score);
                break;
            default:
                break;
        }
    }
    public void AddUpgradeScore(GameMode mode, int addictionScore)
    {
        int requireScore = GetRequiredScore(mode);
        int currentScore = GetUpgradeScore(mode);
        // Once full, any further gain is dropped.
        if (GetLevel(mode) == MaxUpgradeLevel && currentScore == requireScore)
        {
            return;
        }
        currentScore += addictionScore;
        if (currentScore >= requireScore)
        {
            // For example, level 2 needs 1000; with 900 stored and 300 added, level 3 starts with
            // 200. At most one level is gained per call, and the whole excess becomes the new
            // score.
            int exceedScore = currentScore - requireScore;
            if (GetLevel(mode) < MaxUpgradeLevel)
            {
                int upgradeLevel = GetLevel(mode) + 1;
                UpgradeLevel(mode, upgradeLevel);
                UpgradeCurrentScore(mode, exceedScore);
            }
            else
            {
                // On the last level the score is pinned to the requirement, which is exactly what
                // IsFullyUpgraded checks.
                UpgradeCurrentScore(mode, GetRequiredScore(mode));
            }
        }
        else
        {
            // Below the requirement the sum is simply stored.
            UpgradeCurrentScore(mode, currentScore);
        }
        
    }
}

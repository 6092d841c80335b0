/*
 * Runs a ball-and-hoop shooting round as a singleton found on the GameFacade object: Goal turns
 * each scored shot into points, combo announcements, floating score popups and star pickups, while
 * Miss, ThrowBall, LoseBall, Retry and Relive pass events on to the Game panel. Round state lives
 * in plain fields reset by ResetState, while mode levels, star total, last mode and per-mode best
 * score persist in PlayerPrefs. Start must run before Goal or ResetState, because it caches the
 * score-popup pool, prefabs and crazy background they use. Crazy mode doubles every award and is
 * switched by EnterCrazy and ExitCrazy, which drive the background by message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class GameManager : MonoBehaviour
{
    private static GameManager instance;
    private GameMode gameMode;
    private GameObject crazyBackground;
    private GameObject[] scoreTexts;
    int score;
    public int throwBallNum;
    /// <summary>
    /// Points carried toward the next star, kept below scorePerStar by the modulo at the end of
    /// Goal.
    /// </summary>
    int starProgress;
    /// <summary>
    /// Consecutive clean goals, capped at maxCombo; a bounce goal or Miss sets it back to zero.
    /// </summary>
    int comboCount;
    bool unusedFlag;
    public bool NeedReplaceBall;
    public GAMESTATE GameState = GAMESTATE.OVER;
    private GameObject starPrefab;
    private GameObject unusedObject;
    private bool isCrazy;
    public bool pause;
    public bool alwaysCrazy;

    public bool scored;
    public int playCount;
    public List<GameObject> tempHideScore = new List<GameObject>();
    private GameObject goalTextPrefab;
    public bool boardSpecialMove;
    private int maxCombo = 5;
    private int scorePerStar = 10;
    /// <summary>
    /// Per-slot counters that ReliveCooldown sets to 0 and climbs back to 10, the starting value of
    /// all five slots.
    /// </summary>
    public float[] noRelive = new float[] { 10, 10, 10, 10, 10 };
    public bool reliveable = true;
    /// <summary>
    /// Stored best for the mode, copied by ResetState; Goal rewrites the stored best during play,
    /// so NewHighScore compares against this copy instead.
    /// </summary>
    private int roundBestScore;
    private bool highScoreReported;
    public List<GameObject> goalTexts = new List<GameObject>();
    /// <summary>
    /// Looks up the GameFacade object on first use and caches its component; if that object is
    /// absent it returns null and searches again on the next call.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (null == instance)
            {
                GameObject facade = GameObject.Find("GameFacade");
                if (null == facade)
                {
                    return null;
                }
                instance = facade.GetComponent<GameManager>();
            }
            return instance;
        }
    }
    public int GetModeLevel(GameMode mode)
    {
        // (int)mode indexes RecordData.ModeLevels, so only mode values 0 to 4 are valid; an unset
        // key reads as 0.
        return PlayerPrefs.GetInt(RecordData.ModeLevels[(int)mode]);
    }
    public void SetModeLevel(GameMode mode, int level)
    {
        PlayerPrefs.SetInt(RecordData.ModeLevels[(int)mode], level);
    }
    /// <summary>
    /// Reads or writes the level of whichever mode model currently holds.
    /// </summary>
    public int GetCurrentLevel()
    {
        return GetLevel(model);
    }
    public int GetLevel(GameMode mode)
    {
        return PlayerPrefs.GetInt(RecordData.ModeLevels[(int)mode]);
    }
    public void SetCurrentLevel(int level)
    {
        SetLevel(model, level);
    }
    public void SetLevel(GameMode mode, int level)
    {
        PlayerPrefs.SetInt(RecordData.ModeLevels[(int)mode], level);
    }
    public int curScore
    {
        get
        {
            return score;
        }
    }
    public int starCount
    {
        get
        {
            // Star total persists across sessions; each set writes PlayerPrefs and logs the new
            // value.
            return PlayerPrefs.GetInt(RecordData.StarCount);
        }
        set
        {
            PlayerPrefs.SetInt(RecordData.StarCount, value);
            Debug.Log("starCount:    " + value);
        }
    }
    public GameMode model
    {
        get
        {
            return gameMode;
        }

        set
        {
            gameMode = value;
        }
    }
    public GameMode lastMode
    {
        get
        {
            // An unset key reads as 0, so a first launch lands on the GameMode whose value is 0.
            return (GameMode)PlayerPrefs.GetInt("LastMode");
        }
        set
        {
            PlayerPrefs.SetInt("LastMode", (int)value);
        }
    }
    void Awake()
    {
        // Restores the saved mode at Awake, so ResetState later builds its best-score key from it.
        model = lastMode;
    }
    // Use this for initialization
    void Start()
    {
        scoreTexts = GameFacade.Instance.scroes;
        starPrefab = Resources.Load<GameObject>("Prefabs/Star");
        crazyBackground = GameObject.Find("BG0");
        goalTextPrefab = Resources.Load<GameObject>("Prefabs/GoalText");
    }
    public void EnterCrazy()
    {
        isCrazy = true;
        crazyBackground.SetActive(true);
        crazyBackground.SendMessage("CrazyScrollScale");
    }
    public bool IsCrazy()
    {
        return isCrazy;
    }
    public void ExitCrazy(bool playSound = true)
    {
        isCrazy = false;
        VoiceManager.Instance.FadeBackground(playSound);
        // Leaving crazy fades background audio through VoiceManager; the background is told to
        // disappear only while it is active in the hierarchy.
        if (crazyBackground.activeInHierarchy)
            crazyBackground.SendMessage("CrazyScrollDisappearing");
    }
    public void ResetGame()
    {
        // Clears round state, then leaves crazy mode only if it was on, so no exit fade plays
        // otherwise.
        ResetState();
        if (isCrazy)
        {
            ExitCrazy();
        }
    }
    public void ResetState()
    {
        score = 0;
        starProgress = 0;
        comboCount = 0;
        throwBallNum = 0;
        pause = false;
        // Starts as if the last shot scored; Miss sets it false and Goal sets it back.
        scored = true;
        GameState = GAMESTATE.OVER;
        alwaysCrazy = false;
        NeedReplaceBall = true;
        boardSpecialMove = false;
        reliveable = true;
        // Key is "BestScore" plus the mode's integer, for example "BestScore2", the same key Goal
        // updates.
        roundBestScore = PlayerPrefs.GetInt("BestScore" + (int)model);
        highScoreReported = false;
        VoiceManager.Instance.Reset();
        // Reactivates the background that EndGame hides when a round ends in crazy mode.
        crazyBackground.gameObject.SetActive(true);
    }
    public void AddStar(GameObject star)
    {
        var panel = PanelManager.Instance.GetPanelByType(UIPanelType.Game) as Game;
        if (panel!= null)
            panel.AddStar();
    }
    public void GameOver()
    {
        // A new best is reported once, when the round ends (a declined relive ends here too).
        if (curScore != 0 && NewHighScore())
        {
            GamePlay.current.PostScore();
            NeverUpdateHighScore(true);
        }
        PanelManager.Instance.PopPanel(UIPanelType.GameOver);
        EndGame();
    }
    public void EndGame()
    {
        Instance.GameState = GAMESTATE.OVER;
        VoiceManager.Instance.MuteClip();
        if(isCrazy)
        {
            ExitCrazy(true);
            crazyBackground.gameObject.SetActive(false);
        }
        // Counts rounds that reached EndGame; ResetState does not clear it.
        playCount++;
    }
    public void Retry()
    {
        if (IsCrazy())
            ExitCrazy(true);
        var panel = PanelManager.Instance.GetPanelByType(UIPanelType.Game) as Game;
        // Without a Game panel it returns before clearing boardSpecialMove and reliveable, leaving
        // them as they were.
        if (panel == null)
            return;
        panel.Retry();
        boardSpecialMove = false;
        reliveable = true;

    }
    public void Miss()
    {
        comboCount = 0;
        scored = false;
        var panel = PanelManager.Instance.GetPanelByType(UIPanelType.Game) as Game;
        if (panel == null)
            return;
        panel.OnMiss();
    }
    public void ThrowBall(GameObject ball)
    {
        throwBallNum++;
        var panel = PanelManager.Instance.GetPanelByType(UIPanelType.Game) as Game;
        if (panel == null)
            return;
        panel.OnThrowBall(ball);
    }
    public void Goal(GameObject board, bool bounced)
    {
        int points = 0;
        scored = true;
        GameObject scoreObject = null;
        // Walks from the end down to index 0 and keeps overwriting, so it ends on the lowest-index
        // popup not currently shown.
        for (int i = scoreTexts.Length - 1; i >= 0; i--)
        {
            if (false == scoreTexts[i].activeInHierarchy)
            {
                scoreObject = scoreTexts[i];
            }
        }
        TextMesh scoreText = scoreObject.GetComponent<TextMesh>();
        int scoreKind = 1;
        // A goal off the board is worth 1, or 2 in crazy mode, and breaks the combo.
        if (bounced)
        {
            comboCount = 0;
            VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Bounce);
            points = 1;
            if (isCrazy)
            {
                points *= 2;
            }
            scoreText.text = "+" + points;
            score += points;
        }
        else
        {
            scoreKind = 2;
            VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Hollow);
            points = 2;
            // comboCount stays within 1 to 5; the switch maps counts 1 to 4 to clip and text 0 to
            // 3, and 5 to 4.
            comboCount++;
            if (comboCount > maxCombo)
                comboCount = maxCombo;
            GoalText goalText;

            switch (comboCount)
            {
                case 1:
                    goalText = GameObject.Instantiate(goalTextPrefab).GetComponent<GoalText>();
                    VoiceManager.Instance.PlayClip(VoiceManager.Instance.Sound_Clip[0]);
                    goalText.SetGoalText(0);
                    break;
                case 2:
                    goalText = GameObject.Instantiate(goalTextPrefab).GetComponent<GoalText>();
                    VoiceManager.Instance.PlayClip(VoiceManager.Instance.Sound_Clip[1]);
                    goalText.SetGoalText(1);
                    break;
                case 3:
                    goalText = GameObject.Instantiate(goalTextPrefab).GetComponent<GoalText>();
                    VoiceManager.Instance.PlayClip(VoiceManager.Instance.Sound_Clip[2]);
                    goalText.SetGoalText(2);
                    break;
                case 4:
                    goalText = GameObject.Instantiate(goalTextPrefab).GetComponent<GoalText>();
                    VoiceManager.Instance.PlayClip(VoiceManager.Instance.Sound_Clip[3]);
                    goalText.SetGoalText(3);
                    break;
                default:
                    goalText = GameObject.Instantiate(goalTextPrefab).GetComponent<GoalText>();
                    VoiceManager.Instance.PlayClip(VoiceManager.Instance.Sound_Clip[4]);
                    goalText.SetGoalText(4);
                    break;

            }
            goalTexts.Add(goalText.gameObject);
            // Two to the combo: counts 1 to 5 give 2, 4, 8, 16, 32, doubled in crazy, so a fifth
            // straight clean goal in crazy mode scores 64.
            points = (int)Mathf.Pow(2, comboCount);
            if (isCrazy)
            {
                points *= 2;
            }
            scoreText.text = "+" + points;
            score += points;
        }
        string betstKey = "BestScore" + (int)GameManager.Instance.model;
        int BestScore = PlayerPrefs.GetInt(betstKey);
        // The best is written on each goal that passes it, so the stored best tracks the live
        // score through the round.
        if (score > BestScore)
        {
            PlayerPrefs.SetInt(betstKey, curScore);
        }
        scoreObject.GetComponent<Renderer>().sortingOrder = 2;
        // Places the popup one unit above the board's child named hoop and draws it at sorting
        // order 2.
        scoreObject.transform.position = board.transform.Find("hoop").position + Vector3.up ;
        scoreObject.SetActive(true);
        var panel = PanelManager.Instance.GetPanelByType(UIPanelType.Game) as Game;
        panel.OnUpdateUI(points, scoreKind);
        // One star spawns per whole scorePerStar crossed: progress 7 plus 8 points is 15, giving
        // one star and leaving 5.
        int count = (starProgress + points) / scorePerStar;
        for (int i = 0; i < count; ++i)
        {
            GameObject.Instantiate(starPrefab,
            board.transform.Find("hoop").position ,
            Quaternion.identity);
        }

        starProgress = (starProgress + points) % scorePerStar;
    }
    public void LoseBall()
    {
        var panel = PanelManager.Instance.GetPanelByType(UIPanelType.Game) as Game;
        VoiceManager.Instance.MuteClip();
        // With alwaysCrazy set, crazy survives a lost ball; otherwise the Game panel hears crazy
        // is over before it hears of the loss.
        if (isCrazy && !alwaysCrazy)
        {
            ExitCrazy();
            panel.OnCrazyComplete();
        }
        panel.OnLoseBall();
    }
    /// <summary>
    /// True once this round's score beats the best stored when the round began, until reported.
    /// </summary>
    public bool NewHighScore()
    {
        return !highScoreReported && score > roundBestScore;
    }
    /// <summary>
    /// Passing true keeps NewHighScore false until ResetState sets the flag back.
    /// </summary>
    public void NeverUpdateHighScore(bool reported)
    {
        highScoreReported = reported;
    }
    /// <summary>
    /// Revive from the Continue panel: the score is kept and the current gameplay goes on.
    /// </summary>
    public void Relive()
    {
        // Show() reactivates the popups the last Show(false) hid, before the Game panel resumes.
        Show();
        var panel = PanelManager.Instance.GetPanelByType(UIPanelType.Game) as Game;
        panel.OnRelive();
    }
    public void Show(bool show = true)
    {
        if (false == show)
        {
            // Hiding clears the list first, so only popups active at this call come back; showing
            // leaves the list as is, so a second Show(true) reactivates them again.
            tempHideScore.Clear();
            foreach (var item in scoreTexts)
            {
                if (item.activeInHierarchy == true)
                {
                    item.SetActive(false);
                    tempHideScore.Add(item);
                }
            }
        }
        else
        {
            foreach (var item in tempHideScore)
            {
                item.SetActive(true);
            }
        }
    }
    public void StartReliveCooldown(int index)
    {
        StartCoroutine(ReliveCooldown(index));
    }
    /// <summary>
    /// Adds unscaled time, so the count goes on while Time.timeScale is zero and reaches 10 after
    /// about ten real seconds; a second run on the same slot adds to the same counter.
    /// </summary>
    IEnumerator ReliveCooldown(int index)
    {
        noRelive[index] = 0;
        while(noRelive[index]<10)
        {
            noRelive[index] += Time.unscaledDeltaTime;
            yield return noRelive[index];
        }
    }

}

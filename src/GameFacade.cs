/*
 * Acts as the scene's central MonoBehaviour, reached through Instance, which finds the object
 * named GameFacade. Awake writes default progress to PlayerPrefs only on first launch, then fixes
 * the frame rate, turns off multi-touch, reads the language flag and takes the channel from the
 * app identifier. Start subscribes to panel changes, initializes the managers and pushes the
 * GameStart panel once, then registers the foreground interstitial check. The other methods load
 * additive scenes while hiding the main cameras, gate tutorials and interstitials, and read
 * progress keys for level packages and unlock state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CalbeTor;

public class GameFacade : MonoBehaviour
{
    #region Private Members

    private static GameFacade _instance;

    private GameController _gameController;

    private VoiceManager _voiceManager;
    private GameManager _gameManager;

    #endregion

    #region Public Members

    public int isChineseLanguge;
    public bool testMode;
    public float gameSpeed = 1.8f;

    public GameObject[] balls, scroes;

    public Transform starPos;
    public GameObject mainCamera;
    public List<GameObject> cameras;
    public Transform mask;
    public PopText popText;
    /// <summary>
    /// When init is already true, Start skips manager setup and the first GameStart panel.
    /// </summary>
    public bool init;
    public Button logBtn;
	public string channel;
    #endregion

    #region Propertys
    /// <summary>
    /// 获取游戏管理器单例
    /// </summary>
    public static GameFacade Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = GameObject.Find("GameFacade");
                if (go == null)
                {
                    // With no such object, null is returned and _instance stays null, so the
                    // search repeats on the next call.
                    return null;
                }
                _instance = go.GetComponent<GameFacade>();
            }
            return _instance;
        }
    }
    #endregion

    #region MonoBehavior Methods

    public void Awake()
    {
        // The Launched key marks that defaults were written, so everything in this block runs only
        // on the very first launch.
        if (!PlayerPrefs.HasKey(RecordData.Launched))
        {
            PlayerPrefs.SetInt(RecordData.Launched, 1);
            var maxModel = 8;
            var maxWorld = 1;
            //reset level
            for (int m = 1; m <= maxModel; m++)
            {
                for (int w = 1; w <= maxWorld; w++)
                {
                    // This covers models 1 to 8 and world 1 for both record types 1 and 2, which
                    // is 16 zero records in all.
                    RecordData.SetRecord(1, m, w, 0);
                    RecordData.SetRecord(2, m, w, 0);
                }
            }
            RecordData.SetVoice(1);
            GameManager.Instance.starCount = 0;//清除物品金币
            for (int i = 0; i < 5; i++)
            {
                // The five level slots start at level 1, exp 0; LoadLevelStats reads these same
                // keys.
                PlayerPrefs.SetInt(RecordData.ModeLevels[i], 1);
                PlayerPrefs.SetInt(RecordData.ModeExps[i], 0);
            }
            PlayerPrefs.SetInt(RecordData.ImproveLv, 1);
            PlayerPrefs.SetInt(RecordData.ImproveExp, 0);
            PlayerPrefs.SetFloat("BuffCrazyTime", 10);//旋转球道具时间
            PlayerPrefs.SetFloat("BuffImproveTime", 10); //磨牙棒道具时间
            PlayerPrefs.SetInt(RecordData.StarCount, 0);
            PlayerPrefs.SetInt("LastMode", 1);
            // Ball 1 and board 1 start unlocked and selected.
            PlayerPrefs.SetInt(RecordData.StoreBall + 1, 1);
            PlayerPrefs.SetInt(RecordData.StoreBoard + 1, 1);
            PlayerPrefs.SetInt("SelectedBall", 1);
            PlayerPrefs.SetInt("SelectedBoard", 1);//default board
            PlayerPrefs.SetInt("Tutorial",0);//tutorial
        }
        Application.targetFrameRate = 60;
        Input.multiTouchEnabled = false;
        isChineseLanguge= CalbeTor.Common.instance.isChineseLanguge();
        logBtn.gameObject.SetActive(false);
        string packgeName = Application.identifier;
        string[] fetchPackgeNames = packgeName.Split('.');
        if(fetchPackgeNames.Length>0 ){
            // The last dot-separated part of the identifier becomes channel; for example, "a.b.c"
            // gives "c". Split always returns at least one element, so an identifier with no dot
            // is used whole.
            channel = fetchPackgeNames[fetchPackgeNames.Length-1];
        }

    }

    void Start()
    {
        print("Start");
        // The subscription happens before the first panel push, so that push already hides a
        // visible popText.
        PanelManager.Instance.changeUIPanel += OnPanelChanged;
        if (!init)
        {
            
            InitManagers();
            
            PanelManager.Instance.EnterPanel(UIPanelType.GameStart, true);
            init = true;
        }
        // This runs even when init was already true.
        EnableForegroundInter();
        
    }

    void Update()
    {
        RequestInterstitialAD();
    }

    void OnDestroy()
    {
        ReleaseManagers();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// 初始化数据与功能
    /// </summary>
    private void InitManagers()
    {
        _voiceManager = VoiceManager.Instance;
        _gameManager = GameManager.Instance;
        _gameController = GameController.Instance;
        // GameController is set up here and torn down in ReleaseManagers, which runs from
        // OnDestroy.
        _gameController.Initialize();
    }

    /// <summary>
    /// 应用程序结束
    /// </summary>
    private void ReleaseManagers()
    {
        _gameController?.OnDestroy();
    }

    /// <summary>
    /// 每帧绘制
    /// </summary>
    private void RequestInterstitialAD()
    {
    }

    public void LogMessage(string message)
    {
        print(message);
    }

    public bool IsVoiceEnabled()
    {
        // This needs InitManagers to have run, because _voiceManager is assigned only there.
        return _voiceManager.isVoice;
    }

    public void SetVoiceEnabled(bool isVoice)
    {
        _voiceManager.isVoice = isVoice;
        int isVoiceForSave = 0;
        if (isVoice)
        {
            isVoiceForSave = 1;
        }
        // The setting is persisted as 1 or 0 through RecordData.
        RecordData.SetVoice(isVoiceForSave);
    }

    /// <summary>
    /// 进入游戏，这个之后才能打开一些页面
    /// </summary>
    public void EnableForegroundInter()
    {
        // The predicate passed here always returns true.
        ApplicationMonitor.instance.SetForegroundInter(
            () => { return true; }
        );
    }

    public void ShowInterstitial(string timing)
    {
        if (CanShowInterstitial())
        {
            InterTiming.Instance.InterShowTiming(timing);
        }
    }

    public bool CanShowInterstitial()
    {
        // Interstitials are allowed only while GameStart or GameOver is the top panel; a null top
        // panel is logged and refused.
        BasePanel basePanel = PanelManager.Instance.CurrentPanel();
        if (basePanel == null)
        {
            GameFacade.Instance.LogMessage("TopPanel is Null");
            return false;
        }
        else
        {
            UIPanelType currentShowPanel = basePanel.GetPanelType();
            GameFacade.Instance.LogMessage("toppanel uiType" + currentShowPanel);
            if (currentShowPanel == UIPanelType.GameStart)
            {
                return true;
            }
            else if (currentShowPanel == UIPanelType.GameOver)
            {
                return true;
            }
        }
        return false;
    }

    public void ShowPopText(string tipString)
    {
        // Hiding first lets a new message replace one still on screen.
        popText.Hiden();
        popText.Show(tipString);
    }

    public void LoadScene(int _sceneID)
    {
        // The main scene stays loaded under the additive one; the main camera and all listed
        // cameras are turned off and the mask shown, and ReturnToMainScene reverses each step.
        SceneManager.LoadScene(_sceneID, LoadSceneMode.Additive);
        mainCamera.gameObject.SetActive(false);
        cameras.ForEach(x => { x.gameObject.SetActive(false); });
        mask.gameObject.SetActive(true);
    }

    public void ReturnToMainScene()
    {
        mainCamera.gameObject.SetActive(true);
        cameras.ForEach(x => { x.gameObject.SetActive(true); });
        SceneManager.SetActiveScene(SceneManager.GetSceneByName("main"));
        PanelManager.Instance.PopPanel(UIPanelType.Game);
        mask.gameObject.SetActive(false);
    }
    
    public void DisableCameras()
    {

        mainCamera.SetActive(false);
        // Only the cameras at indexes 2 to 4 are toggled, so the list needs at least five entries;
        // EnableCameras mirrors this.
        for (int i = 2; i < 5; i++)
        {
            cameras[i].SetActive(false);
        }
    }
    
    public void EnableCameras()
    {
        mainCamera.SetActive(true);
        for (int i = 2; i < 5; i++)
        {
            cameras[i].SetActive(true);
        }
    }
    
    public bool TryStartTutorial()
    {
        // Tutorial works as two flags: 1 marks the non-bounce tutorial as started, 2 the bounce
        // one, and 3 both. In BounceMode a value of 0 becomes 2 and 1 becomes 3; in other modes 0
        // becomes 1 and 2 becomes 3. Each first run saves TutorialMode, loads scene 1 and returns
        // true; otherwise the method returns false.
        int tutorial = PlayerPrefs.GetInt("Tutorial");
        if (GameManager.Instance.model == GameMode.BounceMode)//classic三分和经典一分模式分情况
        {
            if(tutorial!=2 && tutorial!=3)
            {
                PlayerPrefs.SetInt("Tutorial", tutorial += 2);
                PlayerPrefs.SetInt(RecordData.CurTutorial,1);
                LoadScene(1);
                return true;
            }
        }
        else if (tutorial != 1 && tutorial != 3)
        {
            PlayerPrefs.SetInt("Tutorial", ++tutorial);
            PlayerPrefs.SetInt(RecordData.CurTutorial, 0);
            LoadScene(1);
            return true;
        }
        return false;
    }

    public int[] LoadLevelStats()
    {
        // Slots 0 to 4 hold the five level tracks and slot 5 the challenge; a slot stays 0 once
        // its level reaches 50, or 10 for the challenge.
        int[] arrayNeededPackage = new int[6];
        //challenge mode first
        int improveLevel = PlayerPrefs.GetInt(RecordData.ImproveLv);
        int improveExp = PlayerPrefs.GetInt(RecordData.ImproveExp);
        if (improveLevel < 10) //challenge over
        {
            arrayNeededPackage[5] = Tools.GetTimedScore(improveLevel, improveExp);
        }
        for (int i = 0; i < 5; i++)
        {
            int modeLevel = PlayerPrefs.GetInt(RecordData.ModeLevels[i]);
            int modeExp = PlayerPrefs.GetInt(RecordData.ModeExps[i]);
            if (modeLevel < 50)
            {
                arrayNeededPackage[i] = Tools.GetLevelScore(modeLevel, modeExp);
            }
        }
        return arrayNeededPackage;
    }

    /// <summary>
    /// Clears what a round leaves in the world: score labels and goal texts.
    /// </summary>
    public void ClearCameraNPoolManager()
    {
        foreach (var score in scroes)
        {
            score.SetActive(false);
        }
        GameManager.Instance.goalTexts.ForEach(x => Destroy(x));
        GameManager.Instance.goalTexts.Clear();
        GameManager.Instance.tempHideScore.Clear();
    }

    public void OnPanelChanged()
    {
        // Any panel change hides a visible pop text.
        if (popText.gameObject.activeInHierarchy)
        {
            popText.SendMessage("Hiden");
        }
    }
    
    /// <summary>
    ///检测用户记录来判断有几款篮球皮肤待解锁
    /// </summary>
    /// <returns>待解锁个数</returns>
    public int CalculateProgressScore()
    {
        // The result is a flag sum from 0 to 3: 1 if any ball from 1 to 30 is still locked, plus 2
        // if any board from 1 to 10 is. Index 2 is skipped in both loops, and each loop stops at
        // the first locked item. For example, ball 5 locked with all boards unlocked gives 1.
        var count = 0;
        for (int i = 1; i <= 30; i++)
        {
            if (i == 2)
                continue;
            if (PlayerPrefs.GetInt(RecordData.StoreBall + i) == 0)
            {
                count += 1;
                break;
            }
        }
        for (int i = 1; i <= 10; i++)
        {
            if (i == 2)
                continue;
            if (PlayerPrefs.GetInt(RecordData.StoreBoard + i) == 0)
            {
                count += 2;
                break;
            }
        }
        return count;
    }

    #endregion
}

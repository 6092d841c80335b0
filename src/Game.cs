/*
 * The in-game HUD panel: it chooses one GamePlay component by GameManager.Instance.model, passes
 * gameplay events to it, and keeps the score, mode experience, improve level and frenzy meter in
 * step with PlayerPrefs. OnEnter picks and enables the active GamePlay. OnUpdateUI runs for each
 * scoring event: it carries experience into level-ups, then counts food toward the frenzy
 * threshold. OnCrazyTrigger starts the frenzy and, optionally, the CrazyModel countdown, which
 * OnCrazyComplete stops. Pop windows and reward offers pause through OnPause, which zeroes
 * Time.timeScale, and resume through OnResume. The shared allowRetry flag lets the video-ad flow
 * freeze the frenzy countdown.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using CalbeTor;

public class Game : BasePanel {
    /// <summary>
    /// Indexed by mode in the same order as gamePlays (0 endless through 4 bounce); both need at
    /// least five entries, or OnEnter fails.
    /// </summary>
    public Sprite[] modelSprite;
    public Image modelIcon;
    public Text lvText;
    public Text starText;
    public Text improveLv;
    public Text restartTitle;
    public Text restart;
    public Text resume;
    public List<GamePlay> gamePlays;
    private GamePlay curGamePlay;
    public Image exp;
    public Image crazyProcessBar;
    public Image improveProcessBar;
    /// <summary>
    /// Seconds the reward offer stays open; UpdateTime divides by it, so it must be nonzero.
    /// </summary>
    public float crazyRewardtime = 3;
    /// <summary>
    /// Seconds of frenzy left; CrazyModel counts it down and OnCrazyComplete zeroes it.
    /// </summary>
    private float remainingCrazyTime;
    /// <summary>
    /// Handle for the running CrazyModel, kept so OnCrazyComplete can stop it and clear it.
    /// </summary>
    private Coroutine crazyModelCo;
    private ParticleSystem crazyFires;
    public GameObject scorePrefab;
    public GameObject lvUpArrPrefab;
    public Transform restartVerify;
    public Transform crazyPopWin;
    public Transform improvePopWin;
    public Transform starCrazy;
    public Transform ADCrazy;
    /// <summary>
    /// Food collected since the last frenzy; reset in OnEnter, in Retry and when the meter fills.
    /// </summary>
    private int crazyCount;

    public Transform rewradPanel;
    public Image timeCircle;
    public Text numText;
    public Text tipText;
    /// <summary>
    /// Seconds left on the reward offer; setting it to 0 makes TimeCount finish on its next frame.
    /// </summary>
    private float timeCurr;
    /// <summary>
    /// Score text instance, created once by UpdateUI, reused across rounds and destroyed in OnExit.
    /// </summary>
    private GameObject textGo;

    /// <summary>
    /// While true, CrazyModel stops decrementing; it is cleared on entry, in reward callbacks and
    /// when TimeCount ends.
    /// </summary>
    private bool allowRetry;

    /// <summary>
    /// Cached lazily in OnEnter, so OnExit and OnPause assume OnEnter has already run.
    /// </summary>
    private CanvasGroup canvasGroup;

    public Game() {
        this.panelType = UIPanelType.Game;
    }

    void Awake() {
        // Looks up the frenzy fire effect by child path; a missing child throws here.
        crazyFires = transform.Find("daoju1/dj_fire_q").GetComponent<ParticleSystem>();
    }

    void Start() {
    }


    void Update() {
    }

    public override void OnEnter() {
        if(canvasGroup == null) {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        // Every mode component is disabled first, so only the selected one receives Update calls.
        foreach (GamePlay gamePlay in gamePlays) {
            gamePlay.enabled = false;
        }
        switch(GameManager.Instance.model) {
            case GameMode.EndlessMode:
                modelIcon.sprite = modelSprite[0];
                curGamePlay = gamePlays[0];
                curGamePlay.enabled = true;
                break;
            case GameMode.TimeMode:
                modelIcon.sprite = modelSprite[1];
                curGamePlay = gamePlays[1];
                curGamePlay.enabled = true;
                break;
            case GameMode.MultiMode:
                modelIcon.sprite = modelSprite[2];
                curGamePlay = gamePlays[2];
                curGamePlay.enabled = true;
                break;
            case GameMode.CountMode:
                modelIcon.sprite = modelSprite[3];
                curGamePlay = gamePlays[3];
                curGamePlay.enabled = true;
                break;
            case GameMode.BounceMode:
                modelIcon.sprite = modelSprite[4];
                curGamePlay = gamePlays[4];
                curGamePlay.enabled = true;
                break;
        }
        curGamePlay.OnEnter();
        crazyCount = 0;
        // Random.Range with ints excludes the maximum, so this loads bg1 through bg7.
        int bgIndex = UnityEngine.Random.Range(1, 8);
        GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/BG/bg" + bgIndex);
        this.crazyProcessBar.fillAmount = 0;
        VoiceManager.Instance.crazyBGMIndex++;
        TrackEvent.TrackEnterLevel(GameManager.Instance.GetCurrentLevel().ToString());
        UpdateUI();
        Debug.Log("Track");
        if(GameManager.Instance.model == GameMode.BounceMode) {
            var board = curGamePlay.GetBoard();
            board.transform.position = new Vector3(0, curGamePlay.boardY, 0);
        }
        // The per-mode flag is the BeCrazy key with the mode number appended; OnCrazyTrigger sets
        // it to 1.
        int beCrazy = PlayerPrefs.GetInt(RecordData.BeCrazy + ((int)GameManager.Instance.model));

        // R is 0–99, so R <= 30 covers 31 values (about a 31% chance); the offer also needs a past
        // frenzy in this mode and a noRelive count of at least 10.
        int R = Random.Range(0, 100);
        GameFacade.Instance.LogMessage("Start Crazy R : " + R);
        if(R <= 30 && beCrazy == 1) {
            if(GameManager.Instance.noRelive[(int)GameManager.Instance.model] >= 10) {
                OnTriggerReward();
            }
        }
        allowRetry = false;

        string identifier = Application.identifier;

        // The channel is the last dot-separated segment of the bundle identifier, for example
        // "a.b.c" gives "c"; Split always returns at least one element.
        string[] splitArr = identifier.Split('.');


        string channel = string.Empty;
        if(splitArr.Length > 0) {
            channel = splitArr[splitArr.Length - 1];
        }


        // One channel gets the star-paid frenzy button and all others get the video-ad button.
        if(!channel.Equals("huawei")) {
            ADCrazy.gameObject.SetActive(true);
            starCrazy.gameObject.SetActive(false);
        }
        else {
            ADCrazy.gameObject.SetActive(false);
            starCrazy.gameObject.SetActive(true);
        }

    }

    public override void OnExit() {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        curGamePlay.OnExit();
        curGamePlay.enabled = false;
        // A playing fire effect means a frenzy is still running, so it is ended before the panel
        // closes.
        if(crazyFires.isPlaying) {
            OnCrazyComplete();
        }
        if(GameManager.Instance.IsCrazy()) {
            GameManager.Instance.ExitCrazy(true);
        }
        GameFacade.Instance.ClearCameraNPoolManager();
        Object.DestroyImmediate(textGo);
    }

    /// <summary>
    /// With wantClean false the HUD and main camera are hidden too; time freezes unless the game is
    /// over, and disabling curGamePlay stops its Update.
    /// </summary>
    public override void OnPause(bool wantClean = true) {
        GameManager.Instance.pause = true;
        if(!wantClean) {
            canvasGroup.alpha = 0;
            GameFacade.Instance.mainCamera.SetActive(false);
        }
        VoiceManager.Instance.PauseAll();
        if(GameManager.Instance.GameState != GAMESTATE.OVER) {
            Time.timeScale = 0;
        }
        curGamePlay.enabled = false;
        if(crazyModelCo != null) {
            StopCoroutine("CrazyModel");
        }
    }

    public override void OnResume(bool wantOpen = false) {
        GameManager.Instance.pause = false;
        if(wantOpen) {
            canvasGroup.alpha = 1;
            GameFacade.Instance.mainCamera.SetActive(true);
        }
        VoiceManager.Instance.Resume();
        // Restores the configured gameSpeed rather than 1, so sped-up play keeps its pace after a
        // pause.
        Time.timeScale = GameFacade.Instance.gameSpeed;
        curGamePlay.enabled = true;
        starText.text = "×" + GameManager.Instance.starCount;
    }

    /// <summary>
    /// Full redraw on entry and retry; it also calls OnCrazyComplete, so calling it mid-frenzy
    /// cancels the frenzy. Example: curExp 30 with target 120 gives fill 0.25 and "25%".
    /// </summary>
    public void UpdateUI() {
        starText.text = "×" + GameManager.Instance.starCount;
        this.improveLv.text = "LVL " + PlayerPrefs.GetInt(RecordData.ImproveLv);

        restartTitle.text = SettingText.Instance.restartConfirm;
        restart.text = SettingText.Instance.restart;
        resume.text = SettingText.Instance.resume;

        int lv = GameManager.Instance.GetCurrentLevel();
        int curExp = PlayerPrefs.GetInt(RecordData.ModeExps[(int)GameManager.Instance.model]);

        lvText.text = "LEVEL " + lv;
        float expRatio = (float)curExp / (float)Tools.GetLevelTarget(lv);
        exp.fillAmount = expRatio;


        Text expText = exp.GetComponentInChildren<Text>();
        expText.text = (int)(expRatio * 100) + "%";
        if(textGo == null) {
            textGo = Instantiate(scorePrefab);
        }

        textGo.GetComponent<TextMesh>().text = GameManager.Instance.curScore.ToString();

        OnCrazyComplete();

        StopCoroutine("CrazyModel");

        int improveLv = PlayerPrefs.GetInt(RecordData.ImproveLv);
        int improveProcess = PlayerPrefs.GetInt(RecordData.ImproveExp);
        int improveTotalProcess = RecordData.LevelExp[improveLv - 1];
        improveProcessBar.fillAmount = (float)improveProcess / (float)improveTotalProcess;

        tipText.text = SettingText.Instance.noThanks;
    }

    /// <summary>
    /// Resets the frenzy meter and its count along with the round, then redraws everything.
    /// </summary>
    public void Retry() {
        VoiceManager.Instance.crazyBGMIndex++;
        curGamePlay.Retry();
        crazyCount = 0;
        crazyProcessBar.fillAmount = 0;
        UpdateUI();
    }

    /// <summary>
    /// Adds score to the mode experience and the improve experience, and adds foodCount to the
    /// frenzy meter. Example: level 3, target 100, exp 90, score 25 gives 115, so the level becomes
    /// 4, exp becomes 15, one arrow spawns and the target becomes GetLevelTarget(4).
    /// </summary>
    public void OnUpdateUI(int score, int foodCount) {
        textGo.GetComponent<TextMesh>().text = GameManager.Instance.curScore.ToString();

        int processLevel = PlayerPrefs.GetInt(RecordData.ModeLevels[(int)GameManager.Instance.model]);
        int exp = PlayerPrefs.GetInt(RecordData.ModeExps[(int)GameManager.Instance.model]);
        int expTotal = Tools.GetLevelTarget(processLevel);
        // Above level 50 the stored experience is left untouched.
        if(processLevel <= 50) {
            if(processLevel < 50) {
                exp += score;
                // The loop carries leftover experience through several level-ups when one score is
                // large.
                while(exp >= expTotal) {
                    processLevel++;
                    PlayerPrefs.SetInt(RecordData.ModeLevels[(int)GameManager.Instance.model], processLevel);
                    // Reaching 50 pins exp to the level-50 target, so the bar shows full; no arrow
                    // spawns for that last level-up because the break comes first.
                    if(processLevel >= 50) {
                        exp = Tools.GetLevelTarget(processLevel);
                        break;
                    }
                    exp -= expTotal;
                    Instantiate(lvUpArrPrefab, new Vector3(1.8f, 9.1f, 0), Quaternion.identity);
                    expTotal = Tools.GetLevelTarget(processLevel);
                }
            }
            else {
                // At the cap, experience only tops up to the target and is clamped there.
                if(exp < expTotal) {
                    exp += score;
                }
                if(exp > expTotal) {
                    exp = expTotal;
                }
            }

            PlayerPrefs.SetInt(RecordData.ModeExps[(int)GameManager.Instance.model], exp);
        }


        // The bar is redrawn from the stored values, using GetCurrentLevel, so the display
        // follows whatever the game manager reports rather than the local count.
        exp = PlayerPrefs.GetInt(RecordData.ModeExps[(int)GameManager.Instance.model]);
        processLevel = GameManager.Instance.GetCurrentLevel();
        expTotal = Tools.GetLevelTarget(processLevel);
        PlayerPrefs.SetInt(RecordData.ModeExps[(int)GameManager.Instance.model], exp);
        lvText.text = "LEVEL " + processLevel;
        float expRatio = (float)exp / (float)expTotal;
        this.exp.fillAmount = expRatio;


        Text expText = this.exp.GetComponentInChildren<Text>();
        expText.text = (int)(expRatio * 100) + "%";

        // Lets the mode-specific component update its own display with the same score.
        curGamePlay.UpdateUI(score);

        int improveLv = PlayerPrefs.GetInt(RecordData.ImproveLv);
        int improveProcess = PlayerPrefs.GetInt(RecordData.ImproveExp);
        int improveTotalProcess = RecordData.LevelExp[improveLv - 1];
        // Improve level is capped at 10, with the same carry and pin rules as the mode level.
        // LevelExp is indexed by level - 1, so the stored level must be at least 1.
        if(improveLv <= 10) {
            if(improveLv < 10) {
                improveProcess += score;
                // Same carry rule as the mode level. Example: improve level 2 with 5 of 8 needed
                // and score 6 gives 11, so the level becomes 3 with 3 carried.
                while(improveProcess >= improveTotalProcess) {
                    improveLv++;
                    this.improveLv.text = "LVL " + improveLv;
                    PlayerPrefs.SetInt(RecordData.ImproveLv, improveLv);
                    if(improveLv >= 10) {//最高级
                        improveProcess = RecordData.LevelExp[improveLv - 1];
                        break;
                    }
                    improveProcess -= improveTotalProcess;
                    Instantiate(lvUpArrPrefab, new Vector3(-3.1f, -6.3f, 0), Quaternion.identity);
                    improveTotalProcess = RecordData.LevelExp[improveLv - 1];
                }
            }
            else if(improveProcess < improveTotalProcess) {
                improveProcess += score;
                if(improveProcess > improveTotalProcess) {
                    improveProcess = improveTotalProcess;
                }
            }
        }
        PlayerPrefs.SetInt(RecordData.ImproveExp, improveProcess);

        // Re-read because the loop may have changed improveLv.
        improveTotalProcess = RecordData.LevelExp[improveLv - 1];
        improveProcessBar.fillAmount = (float)improveProcess / (float)improveTotalProcess;



        if(!GameManager.Instance.IsCrazy()) {
            // Higher improve levels fill the meter faster: level 1 needs 15 food, level 10 needs
            // 6. Example: count 4 plus 3 food with max 10 gives 0.7.
            int max = 16 - improveLv;
            crazyCount += foodCount;
            if(crazyCount >= max) {
                crazyProcessBar.fillAmount = 1;
                // Food beyond the threshold is dropped rather than carried into the next meter.
                crazyCount = 0;
                OnCrazyTrigger();
            }
            else {
                float remainRatio = (float)crazyCount / (float)max;
                crazyProcessBar.fillAmount = remainRatio;
            }
        }
    }

    /// <summary>
    /// Frenzy lasts BuffCrazyTime plus 0.3 s per level; for example 5 + 0.3 × 10 = 8 s. With
    /// wantStart false the frenzy begins but no countdown runs; the reward paths call it this way
    /// after setting alwaysCrazy.
    /// </summary>
    private void OnCrazyTrigger(bool wantStart = true) {
        PlayerPrefs.SetInt(RecordData.BeCrazy + (int)GameManager.Instance.model, 1);
        curGamePlay.OnTriggerCrazy();
        remainingCrazyTime = PlayerPrefs.GetFloat("BuffCrazyTime") + 0.3f * GameManager.Instance.GetCurrentLevel();
        GameManager.Instance.EnterCrazy();
        crazyFires.gameObject.SetActive(true);
        VoiceManager.Instance.PlayBGAudio();
        crazyProcessBar.fillAmount = 1;

        if(wantStart) {
            crazyModelCo = StartCoroutine(CrazyModel(remainingCrazyTime));
        }

    }



    /// <summary>
    /// Dividing deltaTime by gameSpeed turns scaled time back into real seconds, and a pause
    /// (timeScale 0) freezes it. Yielding a float just waits one frame.
    /// </summary>
    IEnumerator CrazyModel(float time) {
        while(remainingCrazyTime > 0) {
            if(!allowRetry) {
                remainingCrazyTime -= Time.deltaTime / GameFacade.Instance.gameSpeed;
            }
            //更改图片
            crazyProcessBar.fillAmount = remainingCrazyTime / time;
            yield return remainingCrazyTime;
        }
        // On a natural finish the GamePlay receives OnCrazyComplete twice: once inside
        // OnCrazyComplete and once on the next line.
        OnCrazyComplete();
        crazyProcessBar.fillAmount = 0;
        curGamePlay.OnCrazyComplete();
        GameManager.Instance.ExitCrazy(false);
    }

    //提前触发完成
    public void OnCrazyComplete() {

        StopCoroutine("CrazyModel");
        StopAllCoroutines();
        if(crazyModelCo != null) {
            StopCoroutine(crazyModelCo);
            crazyModelCo = null;
        }

        remainingCrazyTime = 0;
        crazyFires.gameObject.SetActive(false);
        curGamePlay.OnCrazyComplete();

        crazyProcessBar.fillAmount = 0;//最好可在这里进行，防止某些情况下的完成不会触发
    }

    /// <summary>
    /// Plays the click, then requests an interstitial tagged for the back button.
    /// </summary>
    public void CloseRetryGame() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        GameFacade.Instance.ShowInterstitial("OnBackBtnClick");
    }


    public void OnPauseBtnClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        PanelManager.Instance.EnterPanel(UIPanelType.Pause, true);
        GameFacade.Instance.ShowInterstitial("OnPauseBtnClick");
    }

    /// <summary>
    /// Opens the restart confirmation and pauses with the HUD kept visible; Continue and Restart
    /// both close it.
    /// </summary>
    public void OnRefreshBtnClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        restartVerify.gameObject.SetActive(true);
        OnPause(true);
        LantaraSetup.instance.ShowFeedAd();
    }

    public void OnContinueClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        restartVerify.gameObject.SetActive(false);
        OnResume(false);
        LantaraSetup.instance.HiddenFeedAd();
    }

    /// <summary>
    /// Resuming first re-enables curGamePlay before Retry resets the round.
    /// </summary>
    public void OnRestartBtnClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        restartVerify.gameObject.SetActive(false);
        OnResume(false);
        Retry();
        LantaraSetup.instance.HiddenFeedAd();
    }

    public void OnBuyStarBtnClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        PanelManager.Instance.EnterPanel(UIPanelType.Buy, false);
    }

    /// <summary>
    /// Test mode grants the frenzy at once. Otherwise, when a video is ready, it registers the
    /// reward callback, pauses and shows the ad.
    /// </summary>
    public void OnADBtnClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        if(GameFacade.Instance.testMode) {
            GameManager.Instance.alwaysCrazy = true;
            OnResume(false);
            OnCrazyTrigger(false);
            rewradPanel.gameObject.SetActive(false);
            allowRetry = false;
        }
        else {

            if(!VideoAD.instance.VideoReady()) {
                GameFacade.Instance.ShowPopText("暂无资源！");
                return;
            }

            // The callback closes the offer and grants the frenzy without a countdown.
            VideoAD.instance.SetRewardCallback(() => {
                GameManager.Instance.alwaysCrazy = true;
                rewradPanel.gameObject.SetActive(false);
                OnCrazyTrigger(false);
                allowRetry = false;
                OnResume(false);
            });
            OnPause(true);
            VideoAD.instance.ShowADVideo("Game Panel");
            // This is set after ShowADVideo to freeze the frenzy countdown until the reward
            // callback clears it. If no reward arrives, the offer's end clears it.
            allowRetry = true;
        }
    }

    /// <summary>
    /// Only shortens the countdown; TimeCount then resumes the game and hides the offer itself.
    /// </summary>
    public void OnNoThxTextClick() {
        timeCurr = 0;//跳出协程，表示结束
    }

    public void OnCrazyBtnClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        OnPause(true);
        crazyPopWin.gameObject.SetActive(true);
    }

    public void OnImproveBtnClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        OnPause(true);
        improvePopWin.gameObject.SetActive(true);
    }

    public void OnCrazyPopWinOKBtnClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        OnResume(false);
        crazyPopWin.gameObject.SetActive(false);
    }

    public void OnImprovePopWinOKBtnClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        OnResume(false);
        improvePopWin.gameObject.SetActive(false);
    }

    public void OnLoseBall() {
        curGamePlay.OnBallLost();
    }

    public void OnMiss() {
    }

    public void OnThrowBall(GameObject ball) {
        curGamePlay.ThrowBall();
    }

    public void OnRelive() {
        curGamePlay.ResetAfterRetry();
    }

    public void AddStar() {
        // Pulses the star icon to 1.3× and back over two 0.1 s yoyo loops.
        starText.transform.parent.Find("star").transform.DOScale(new Vector3(1.3f, 1.3f, 1), 0.1f).SetLoops(2, LoopType.Yoyo);
        starText.text = "×" + GameManager.Instance.starCount;
    }

    /// <summary>
    /// Pauses the game, then starts the offer countdown from crazyRewardtime; it is started by
    /// name.
    /// </summary>
    private void OnTriggerReward() {
        OnPause(true);
        timeCurr = crazyRewardtime;
        rewradPanel.gameObject.SetActive(true);
        StartCoroutine("TimeCount");
    }

    /// <summary>
    /// Uses unscaledDeltaTime because OnPause has set timeScale to 0; scaled time would never
    /// advance.
    /// </summary>
    IEnumerator TimeCount() {
        while(timeCurr > 0) {
            timeCurr -= Time.unscaledDeltaTime;

            //改变时间
            UpdateTime();
            yield return timeCurr;
        }

        OnResume(false);
        rewradPanel.gameObject.SetActive(false);
        allowRetry = false;
    }

    /// <summary>
    /// The number rounds up for display: 2.4 s shows "3" and 0.5 s shows "1"; with crazyRewardtime
    /// 3, 2.4 s fills the circle to 0.8.
    /// </summary>
    private void UpdateTime() {
        timeCircle.fillAmount = timeCurr / crazyRewardtime;
        numText.text = ((int)(timeCurr + 1)).ToString();
    }



    public virtual void OnActivateGlowWall() {
        curGamePlay.OnActivateGlowWall();
    }

    public void OnBreakGlowWall() {
        curGamePlay.OnBreakGlowWall();
    }

    public void OnCaptureCrown(GameObject crown) {
        curGamePlay.OnCaptureCrown(crown);
    }

    public void OnTitleClick() {
    }

    /// <summary>
    /// Costs 150 stars, which are deducted before the frenzy starts, and the frenzy runs without a
    /// countdown like the ad reward.
    /// </summary>
    public void OnStarCrazyClick() {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        if(GameManager.Instance.starCount < 150) {
            GameFacade.Instance.ShowPopText("数量不足");
            return;
        }
        GameManager.Instance.starCount -= 150;

        OnResume(false);
        GameManager.Instance.alwaysCrazy = true;
        rewradPanel.gameObject.SetActive(false);
        OnCrazyTrigger(false);
    }

    private void OnGUI() {
    }
}

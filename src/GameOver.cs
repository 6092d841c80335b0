/*
 * Drives the results panel shown after a round. OnEnter makes it visible, plays the over sound,
 * slides five buttons in from off-screen, fills in the score, level and experience bar for the
 * current mode, and asks for an interstitial. Input stays blocked until Active runs through
 * Invoke. The same entry decides which attention pulses run: the prop button pulses when any
 * nonzero cost fits the star count, and the store button pulses when the progress value and the
 * star count reach a threshold. Each button handler plays a click sound and most hand a panel type
 * to PanelManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 游戏结束界面
/// </summary>
public class GameOver: BasePanel
{
    public Text lvText;
    public Text percentageText;
    public Image expImg;
    public Image modelImg;
    public Text bestScoreLabel_CN;
    public Text bestScoreLabel_EN;
    public Text bestScoreText;
    public Text thisScoreLabel_CN;
    public Text thisScoreLabel_EN;
    public Text thisScoreText;

    public Transform modelsBtn;
    public Transform propBtn;
    public Transform settingBtn;
    public Transform storeBtn;
    public Transform playBtn;

    /// <summary>
    /// Pulse on the prop button, kept so the next OnEnter can kill it before choosing again.
    /// </summary>
    Tweener btnTween;

    /// <summary>
    /// Pulse on the store button, handled the same way as btnTween.
    /// </summary>
    Tweener storeBtnTween;

    public GameOver()
    {
        panelType = UIPanelType.GameOver;
    }

    // Use this for initialization
    void Start()
    {
        // This play button pulse starts once and OnEnter never kills it, so it keeps running
        // across every entry. OnEnter only moves this button, which is a separate property from
        // its scale.
        playBtn.transform.DOScale(new Vector3(0.8f, 0.8f, 1f), 0.75f).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// Filled lazily by OnEnter. Active, OnExit, OnPause and OnResume use it directly, so OnEnter
    /// must have run once before any of them.
    /// </summary>
    CanvasGroup canvas;

    private float btnEndPos = 300f;

    public override void OnEnter()
    {

        if (canvas == null)
        {
            canvas = GetComponent<CanvasGroup>();
        }
        canvas.alpha = 1;
        // Input starts blocked so taps cannot land while the buttons slide in. Active turns it
        // back on.
        canvas.blocksRaycasts = false;

        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Over);

        // Buttons start off-screen so that every OnEnter replays the same slide-in from a fixed
        // position.
        modelsBtn.localPosition = new Vector3(-500, -100, 0);
        propBtn.localPosition = new Vector3(-500, -256, 0);
        settingBtn.localPosition = new Vector3(500, -100, 0);
        storeBtn.localPosition = new Vector3(500, -256,0);
        playBtn.localPosition = new Vector3(0, -800, 0);

        modelsBtn.transform.DOLocalMoveX(-214, 0.4f).SetDelay(0.2F);
        propBtn.transform.DOLocalMoveX(-214, 0.4f).SetDelay(0.4f);
        settingBtn.transform.DOLocalMoveX(214, 0.4f).SetDelay(0.2f);
        storeBtn.transform.DOLocalMoveX(214, 0.4f).SetDelay(0.4f);
        playBtn.transform.DOLocalMoveY(-178, 0.4f);
        // Active is called by name, so renaming that method breaks this call without an error. The
        // 0.35 s delay ends before the slides do, which finish between 0.4 s and 0.8 s (prop: 0.4
        // s delay plus 0.4 s), so buttons become clickable while the later ones are still moving.
        Invoke("Active", 0.35f);

        ShowScore();
        GameFacade.Instance.ShowInterstitial("GameOver");
        // OnEnter can run again through OnResume(instant), so the earlier pulse tweens are killed
        // first. The scales are then reset because a killed tween leaves the button at whatever
        // size it had reached.
        btnTween.Kill();
        storeBtnTween.Kill();
        storeBtn.localScale = Vector3.one;
        propBtn.localScale = Vector3.one;

        Vector3 targetScale = new Vector3(1.15f, 1.15f, 1f);
        // The prop pulse starts on the first nonzero cost the player can afford. With costs {0,
        // 120, 400} and 150 stars, 0 is skipped, 120 fits, and the loop stops there.
        int[] cost = GameFacade.Instance.LoadLevelStats();
        for (int i = 0; i < cost.Length; i++)
        {
            if (cost[i] != 0 && cost[i] <= GameManager.Instance.starCount)
            {
                btnTween = propBtn.DOScale(targetScale, 0.75f).SetLoops(-1, LoopType.Yoyo);
                break;
            }
        }
        // A value of 2 needs 500 stars for the store pulse, any other nonzero value needs 300, and
        // 0 never pulses. For example, value 1 with 320 stars pulses, but value 2 with 320 stars
        // does not.
        int vip = GameFacade.Instance.CalculateProgressScore();
        if (vip == 2)
        {
            if (GameManager.Instance.starCount >= 500)
            {
                storeBtnTween = storeBtn.DOScale(targetScale, 0.75f).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo);
            }
        }
        else if (vip != 0)
        {
            if (GameManager.Instance.starCount >= 300)
            {
                storeBtnTween = storeBtn.DOScale(targetScale, 0.75f).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo);
            }
        }
    }

    public void Active()
    {
        // Reached only through the Invoke in OnEnter, and reopens input after the entry animation
        // has mostly played.
        canvas.blocksRaycasts = true;
    }

    public override void OnExit()
    {
        // Leaving hides the panel and blocks input but does not stop the pulse tweens.
        canvas.alpha = 0;
        canvas.blocksRaycasts = false;
    }

    public override void OnPause(bool toHide = true)
    {
        // With toHide true the panel stays visible under whatever opened on top and only loses
        // input. With false it also goes transparent.
        if (!toHide)
        {
            canvas.alpha = 0;
        }
        canvas.blocksRaycasts = false;
    }

    /// <summary>
    /// An instant resume reruns all of OnEnter, including the sound, the interstitial, the slide-in and the
    /// pulse checks. Otherwise it only reopens input.
    /// </summary>
    public override void OnResume(bool instant = false)
    {
        if (instant)
        {
            OnEnter();
            return;
        }

        // A normal resume restores input but leaves alpha as OnPause set it, so a panel paused
        // with toHide false stays transparent.
        canvas.blocksRaycasts = true;
    }

    /// <summary>
    /// 显示分数
    /// </summary>
    public void ShowScore()
    {

        //判断语言环境显示标签
        if (GameFacade.Instance.isChineseLanguge == 1)
        {
            bestScoreLabel_CN.gameObject.SetActive(true);
            thisScoreLabel_CN.gameObject.SetActive(true);
            bestScoreLabel_EN.gameObject.SetActive(false);
            thisScoreLabel_EN.gameObject.SetActive(false);
        }
        else
        {
            bestScoreLabel_CN.gameObject.SetActive(false);
            thisScoreLabel_CN.gameObject.SetActive(false);
            bestScoreLabel_EN.gameObject.SetActive(true);
            thisScoreLabel_EN.gameObject.SetActive(true);
        }

        switch (GameManager.Instance.model)
        {
            case GameMode.EndlessMode:
                modelImg.sprite = Resources.Load<Sprite>("Sprites/icon/endlessmode");
                break;
            case GameMode.TimeMode:
                modelImg.sprite = Resources.Load<Sprite>("Sprites/icon/timemode");
                break;
            case GameMode.MultiMode:
                modelImg.sprite = Resources.Load<Sprite>("Sprites/icon/duomode");
                break;
            case GameMode.CountMode:
                modelImg.sprite = Resources.Load<Sprite>("Sprites/icon/100mode");
                break;
            case GameMode.BounceMode:
                modelImg.sprite = Resources.Load<Sprite>("Sprites/icon/dabanmode");
                break;
        }
        // The best score lives under a key built from the mode's enum number, so a mode with value
        // 3 reads "BestScore3". GameStart reads the same key.
        string key = "BestScore" + (int)GameManager.Instance.model;
        int curScore = GameManager.Instance.curScore;
        // Experience and level come from the RecordData arrays indexed by the mode number, so
        // those arrays need an entry for every GameMode value.
        int exp = PlayerPrefs.GetInt(RecordData.ModeExps[(int)GameManager.Instance.model]);
        int lv = PlayerPrefs.GetInt(RecordData.ModeLevels[(int)GameManager.Instance.model]);
        // With 45 experience and a level target of 60, percent is 0.75, the bar fills three
        // quarters and the label shows 75%. The int cast truncates, so 0.999 shows 99%.
        float percent = (float)exp / Tools.GetLevelTarget(lv);
        expImg.fillAmount = percent;
        // The percentage label is looked up as the first Text under expImg rather than taken from
        // the percentageText field.
        Text percentageText = expImg.GetComponentInChildren<Text>();
        percentageText.text = (int)(percent * 100) + "%";
        lvText.text = "LEVEL " + PlayerPrefs.GetInt(RecordData.ModeLevels[(int)GameManager.Instance.model]).ToString();
        bestScoreText.text = PlayerPrefs.GetInt(key).ToString();
        thisScoreText.text = curScore.ToString();
    }
    /// <summary>
    /// 模式选择按扭
    /// </summary>
    public void OnModelSelectClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        // Like Prop, Setting, Store and Play, this hands the target panel type to
        // PanelManager.PopPanel after the click sound.
        PanelManager.Instance.PopPanel(UIPanelType.ModeSelect);
    }

    /// <summary>
    /// 道具按扭
    /// </summary>
    public void OnPropClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        PanelManager.Instance.PopPanel(UIPanelType.EnergyUp);
    }

    /// <summary>
    /// 排行榜按钮 
    /// </summary>
    public void OnRankClick()
    {
        // Only plays the click sound; no panel is opened.
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
    }

    /// <summary>
    /// 设置按扭
    /// </summary>
    public void OnSettingClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        PanelManager.Instance.PopPanel(UIPanelType.Setting);
    }

    /// <summary>
    /// 商城按扭
    /// </summary>
    public void OnStoreClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        PanelManager.Instance.PopPanel(UIPanelType.Store);
    }

    public void OnBtnvidio()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void OnPlayClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        PanelManager.Instance.PopPanel(UIPanelType.Game);
    }

    public void OnBuyClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        // Buy goes through EnterPanel with false, not through PopPanel like the other buttons.
        PanelManager.Instance.EnterPanel(UIPanelType.Buy, false);
    }
}

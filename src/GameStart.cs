/*
 * Runs the start menu. OnEnter shows the language-matched logo, slides the star counter, the
 * buttons and the mode carousel in from off-screen, refreshes the counts, opens a PPT panel on
 * first run, shows a banner, and picks the same prop and store pulses the results panel uses. The
 * arrows step through a fixed five-mode order and write the chosen mode to GameManager. ShowScore
 * then slides the carousel to center that mode and updates the best score and the arrow states.
 * OnPlayClick either loads the tutorial scene or pushes the Game panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameStart: BasePanel
{

    public Sprite logo_E;
    public Sprite logo_C;
    public Image logo;

    public Transform modelsBtn;
    public Transform propBtn;
    public Transform settingBtn;
    public Transform storeBtn;
    public Transform playBtn;
    public Transform star;
    public Text starText;
    public Transform curMode;
    public Transform modesText;
    public GameObject starPrefabs;
    public Text bestScoreText;
    public Text BestScore;

    private List<GameMode> modeList;
    private bool isSliding;

    public Button leftBtn;
    public Button rightBtn;

    private Tweener btnTween;
    private Tweener storeBtnTween;

    public GameStart()
    {
        // Carousel order. The literal 4 in ShowScore and OnRightClick is the last index of this
        // five-entry list.
        modeList = new List<GameMode>()
        {
            GameMode.TimeMode,
            GameMode.CountMode,
            GameMode.MultiMode,
            GameMode.BounceMode,
            GameMode.EndlessMode,
        };

        panelType = UIPanelType.GameStart;
    }

    // Use this for initialization
    void Start()
    {
        // Started once and never killed by OnEnter, so this pulse keeps running across entries.
        playBtn.transform.DOScale(new Vector3(0.8f, 0.8f, 1f), 0.75f).SetEase(Ease.InOutBack).SetLoops(-1, LoopType.Yoyo);
    }
    /// <summary>
    /// Filled lazily by OnEnter; OnExit, OnPause and OnResume need OnEnter to have run first.
    /// </summary>
    CanvasGroup canvas;

    public override void OnEnter()
    {
        if (canvas == null)
        {
            canvas = GetComponent<CanvasGroup>();
        }
        canvas.alpha = 1;
        // Unlike the results panel, input opens at once here.
        canvas.blocksRaycasts = true;

        if (GameFacade.Instance.isChineseLanguge == 1)
        {
            logo.sprite = logo_C;
        }
        else
        {
            logo.sprite = logo_E;
        }

        // Both logos play the same animation; only the sprite differs.
        logo.transform.parent.GetComponent<Animator>().Play("logo_Animation_En");
        star.transform.localPosition = new Vector2(-500, 510);
        playBtn.transform.localPosition = new Vector2(0, -800);
        modelsBtn.transform.localPosition = new Vector2(-500, -100);
        propBtn.transform.localPosition = new Vector2(-500, -256);
        settingBtn.transform.localPosition = new Vector2(500, -100);
        storeBtn.transform.localPosition = new Vector2(500, -256);
        curMode.transform.localPosition = new Vector3(0, -1100, 0);

        playBtn.transform.DOLocalMoveY(-178, 0.4f);
        star.transform.DOLocalMoveX(-250, 0.3f).SetDelay(0.8f);
        modelsBtn.transform.DOLocalMoveX(-214, 0.4f).SetDelay(0.2f);
        propBtn.transform.DOLocalMoveX(-214, 0.4f).SetDelay(0.2f);
        settingBtn.transform.DOLocalMoveX(214, 0.4f).SetDelay(0.2f);
        storeBtn.transform.DOLocalMoveX(214, 0.4f).SetDelay(0.2f);
        curMode.transform.DOLocalMoveY(-400, 0.4f);
        ShowScore();

        // The flag is set right after the panel opens, so the PPT panel shows only on the first
        // entry until that PlayerPrefs key is cleared.
        if (PlayerPrefs.GetInt(RecordData.PopPPT) == 0)
        {
            PanelManager.Instance.EnterPanel(UIPanelType.PPT, true);
            PlayerPrefs.SetInt(RecordData.PopPPT, 1);
        }

        // The banner is shown on OnEnter and hidden only in OnExit; OnPause leaves it up.
        CalbeTor.LantaraSetup.instance.ShowBanner();

        // OnEnter can rerun through OnResume(instant), so old pulse tweens are killed and the scales
        // reset before the pulses are chosen again.
        btnTween.Kill();
        storeBtnTween.Kill();
        storeBtn.localScale = Vector3.one;
        propBtn.localScale = Vector3.one;

        Vector3 targetScale = new Vector3(1.15f, 1.15f, 1f);
        // These are the same pulse rules as the results panel: any affordable nonzero cost pulses
        // the prop button, and the store needs 500 stars at value 2 or 300 at any other nonzero
        // value.
        int[] cost = GameFacade.Instance.LoadLevelStats();
        for (int i = 0; i < cost.Length; i++)
        {
            if (cost[i] != 0 && cost[i] <= GameManager.Instance.starCount)
            {
                btnTween = propBtn.DOScale(targetScale, 0.75f).SetLoops(-1, LoopType.Yoyo);
                break;
            }
        }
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

    public override void OnExit()
    {
        canvas.alpha = 0;
        canvas.blocksRaycasts = false;
        // Exit is the only place the banner is hidden.
        CalbeTor.LantaraSetup.instance.HiddenBanner();
    }

    public override void OnPause(bool toHide = true)
    {
        // With toHide true the menu stays visible and only loses input.
        if (!toHide)
        {
            canvas.alpha = 0;
        }
        canvas.blocksRaycasts = false;
    }

    public override void OnResume(bool instant = false)
    {
        if (instant)
        {
            OnEnter();
            return;
        }

        // A normal resume reopens input and keeps alpha as OnPause left it.
        canvas.blocksRaycasts = true;
    }

    /// <summary>
    /// 界面显示 刷新函数
    /// </summary>
    public void ShowScore()
    {
        // AddStar writes the same count without this × prefix.
        starText.text = "×" + GameManager.Instance.starCount.ToString();

        bestScoreText.text = SettingText.Instance.bestScore;
        int model = (int)GameManager.Instance.model;
        // Reads the same "BestScore" plus mode-number key that the results panel shows.
        BestScore.text = PlayerPrefs.GetInt("BestScore" + model).ToString();

        // If the mode is not in modeList, IndexOf gives -1. Show then slides to x = 714, the left
        // arrow is disabled and the right arrow stays enabled.
        int lastIndex = modeList.IndexOf(GameManager.Instance.model);
        Show(lastIndex);
        if (lastIndex >= 4)
        {
            rightBtn.interactable = false;
        }
        else
        {
            rightBtn.interactable = true;
        }
        if( lastIndex <= 0)
        {
            leftBtn.interactable = false;
        }
        else
        {
            leftBtn.interactable = true;
        }

    }

    public void OnModelSelectClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        PanelManager.Instance.PopPanel(UIPanelType.ModeSelect);
    }
    public void OnPropClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        PanelManager.Instance.PopPanel(UIPanelType.EnergyUp);
    }

    public void OnRankClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
    }

    public void OnSettingClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        PanelManager.Instance.PopPanel(UIPanelType.Setting);
    }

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
    /// 星星增加时
    /// </summary>
    /// <param name="starCount"></param>
    public void AddStar(int starCount)
    {
        // The text is read from GameManager.Instance.starCount.
        starText.text = GameManager.Instance.starCount.ToString();
    }

    /// <summary>
    /// 切换模式到游戏UI中
    /// </summary>
    public void OnPlayClick()
    {
        // When CalbeTor.ZenConfigRequest.Shutdown equals "yes", the tap is dropped before the
        // click sound, so nothing happens.
        if (CalbeTor.ZenConfigRequest.Shutdown.Equals("yes"))
           return;

        // The Tutorial value works as two flags: 1 marks the general tutorial as seen and 2 marks
        // the bounce tutorial, so 3 means both.
        int memory = PlayerPrefs.GetInt("Tutorial");
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        bool needTutorial = false;
        if (GameManager.Instance.model == GameMode.BounceMode)
        {
            // For Bounce mode the value goes from 0 to 2 or from 1 to 3, and CurTutorial 1 is
            // stored before scene 1 loads.
            if (memory < 2)
            {
                PlayerPrefs.SetInt("Tutorial", memory += 2);
                PlayerPrefs.SetInt(RecordData.CurTutorial, 1);
                GameFacade.Instance.LoadScene(1);
                needTutorial = true;
            }
        }
        else if (memory != 1 && memory != 3)
        {
            // Other modes run this only at 0 or 2, turning them into 1 or 3 with CurTutorial 0.
            // Values 1 and 3 go straight to the Game panel.
            PlayerPrefs.SetInt("Tutorial", memory += 1);
            PlayerPrefs.SetInt(RecordData.CurTutorial, 0);
            GameFacade.Instance.LoadScene(1);
            needTutorial = true;
        }
        if (needTutorial==false)
        {
            // Pushed only when no tutorial scene load was started.
            PanelManager.Instance.PopPanel(UIPanelType.Game);
        }
    }

    public void OnLeftBtnClick()
    {
        // isSliding is true while the carousel moves, so taps are ignored until the move
        // finishes.
        if (isSliding)
            return;
        // If the mode is not in the list, curIndex is -1 and the mode stays unchanged.
        int curIndex = modeList.IndexOf(GameManager.Instance.model);

        if (curIndex > 0)
        {
            GameManager.Instance.model = modeList[--curIndex];
        }
        // ShowScore runs even at index 0, so a tap at the left end replays a zero-distance slide
        // and sets isSliding again for 0.3 s.
        ShowScore();
    }
    public void OnRightClick()
    {
        if (isSliding)
            return;
        int curIndex = modeList.IndexOf(GameManager.Instance.model);
        // At the right end nothing changes and ShowScore is not called.
        if (curIndex < 4)
        {
            GameManager.Instance.model = modeList[++curIndex];
            ShowScore();
        }
    }

    /// <summary>
    /// This marks the carousel busy. Show clears isSliding only in OnComplete, so a killed tween
    /// would leave the arrows ignored.
    /// </summary>
    void Show(int index)
    {
        isSliding = true;
        // Each step is 238 units and index 2 sits at x = 0, so index 0 moves to x = 476 and index
        // 4 moves to x = -476.
        modesText.DOLocalMoveX(-(index - 2) * 238, 0.3f).OnComplete(() =>
        {
            isSliding = false;
        });
    }

    public void OnBuyClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        // Buy goes through EnterPanel with false, not through PopPanel like the other buttons.
        PanelManager.Instance.EnterPanel(UIPanelType.Buy, false);
    }
}

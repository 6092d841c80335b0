/*
 * Runs the mode-selection panel. Each OnEnter puts the title, back button, five mode buttons and
 * score rows back at fixed start positions or zero scale, then replays a staggered DOTween
 * entrance. ShowStar fills in best scores and levels from PlayerPrefs. GameFacade's language flag
 * picks the Chinese or English child objects. Each mode click stores a GameMode in GameManager and
 * calls GuideJudge, which either loads scene 1 for a first-time tutorial or calls
 * PanelManager.PopPanel with UIPanelType.Game. OnExit only changes the CanvasGroup's alpha and
 * raycast blocking.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ModeSelect : BasePanel
{

    /// <summary>
    /// Fetched lazily on the first OnEnter and used to show or hide the panel through alpha and
    /// blocksRaycasts.
    /// </summary>
    CanvasGroup cg;

    public Text titleTex_CN;
    public Text titleTex_EN;
    /// <summary>
    /// Awake points this at whichever language title it activated, and OnEnter animates it, so
    /// Awake has to run before the first OnEnter.
    /// </summary>
    Text titleTex;

    public Button backBtn;
    public Button hundredBallBtn;
    public Button timeModelBtn;
    public Button multiFrameBtn;
    public Button playBoardBtn;
    public Button endlessBtn;

    /// <summary>
    /// Rows by button: 0 hundred-ball, 1 time, 2 multi-frame, 3 play-board, 4 endless. It needs at
    /// least five entries, and each must have score_Ch and score_En children.
    /// </summary>
    public List<Text> scores;
    public Transform slip;


    public ModeSelect()
    {
        // Identifies this panel to PanelManager.
        panelType = UIPanelType.ModeSelect;
    }

    // Use this for initialization
    void Awake()
    {
        // The language is fixed when the panel wakes, so the title does not follow a later
        // language change; OnEnter re-checks the flag for the mode labels and scores.
        if (GameFacade.Instance.isChineseLanguge == 1)
        {
            titleTex_EN.gameObject.SetActive(false);
            titleTex_CN.gameObject.SetActive(true);
            titleTex = titleTex_CN;
        }
        else
        {
            titleTex_EN.gameObject.SetActive(true);
            titleTex_CN.gameObject.SetActive(false);
            titleTex = titleTex_EN;
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void OnEnter()
    {
        if (cg == null)
        {
            cg = GetComponent<CanvasGroup>();
        }
        cg.alpha = 1;
        cg.blocksRaycasts = true;

        // Every open resets these positions, so the entrance replays from the same start even
        // though the previous open left everything at its end position.
        slip.localPosition = new Vector3(800, 480, 0);
        titleTex.transform.localPosition = new Vector3(0, 800, 0);
        backBtn.transform.localPosition = new Vector3(-501, 510, 0);

        // Score rows stay invisible until their own button finishes sliding in.
        foreach (var item in scores)
        {
            item.transform.localScale = Vector3.zero;
        }

        // All five buttons start at x = -700, 162 units apart vertically.
        timeModelBtn.transform.localPosition = new Vector3(-700, 324, 260);
        hundredBallBtn.transform.localPosition = new Vector3(-700, 162, 260);
        multiFrameBtn.transform.localPosition = new Vector3(-700, 0, 74);
        playBoardBtn.transform.localPosition = new Vector3(-700, -162, 74);
        endlessBtn.transform.localPosition = new Vector3(-700, -324, -112);

        // Transform.Find returns null if a button lacks a mode_text_Ch or mode_text_En child, and
        // SetActive then throws.
        if (GameFacade.Instance.isChineseLanguge == 1)
        {
            hundredBallBtn.transform.Find("mode_text_Ch").gameObject.SetActive(true);
            timeModelBtn.transform.Find("mode_text_Ch").gameObject.SetActive(true);
            multiFrameBtn.transform.Find("mode_text_Ch").gameObject.SetActive(true);
            playBoardBtn.transform.Find("mode_text_Ch").gameObject.SetActive(true);
            endlessBtn.transform.Find("mode_text_Ch").gameObject.SetActive(true);

            hundredBallBtn.transform.Find("mode_text_En").gameObject.SetActive(false);
            timeModelBtn.transform.Find("mode_text_En").gameObject.SetActive(false);
            multiFrameBtn.transform.Find("mode_text_En").gameObject.SetActive(false);
            playBoardBtn.transform.Find("mode_text_En").gameObject.SetActive(false);
            endlessBtn.transform.Find("mode_text_En").gameObject.SetActive(false);


        }
        else
        {
            hundredBallBtn.transform.Find("mode_text_Ch").gameObject.SetActive(false);
            timeModelBtn.transform.Find("mode_text_Ch").gameObject.SetActive(false);
            multiFrameBtn.transform.Find("mode_text_Ch").gameObject.SetActive(false);
            playBoardBtn.transform.Find("mode_text_Ch").gameObject.SetActive(false);
            endlessBtn.transform.Find("mode_text_Ch").gameObject.SetActive(false);

            hundredBallBtn.transform.Find("mode_text_En").gameObject.SetActive(true);
            timeModelBtn.transform.Find("mode_text_En").gameObject.SetActive(true);
            multiFrameBtn.transform.Find("mode_text_En").gameObject.SetActive(true);
            playBoardBtn.transform.Find("mode_text_En").gameObject.SetActive(true);
            endlessBtn.transform.Find("mode_text_En").gameObject.SetActive(true);

        }


        // The title waits for the slip: the slip takes 0.3 s, then the title drops from y = 800 to
        // 516 in another 0.3 s, so it settles at about 0.6 s.
        slip.DOLocalMoveX(0, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
         {
             titleTex.transform.DOLocalMoveY(516, 0.3f).SetEase(Ease.Linear);
         });

        // The back button slides 251 units while making one additive full turn over 0.8 s, so it
        // ends at its starting rotation.
        backBtn.transform.DOLocalMoveX(-250, 0.8f).SetEase(Ease.Linear);
        backBtn.transform.DOLocalRotate(new Vector3(0, 0, -360), 0.8f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);

        // Delays cascade upward from the bottom: endless 0 s, play-board 0.1, multi-frame 0.2,
        // hundred-ball 0.3, time 0.4. Each score scales up after its button lands; the time row
        // finishes last at 0.4 + 0.3 + 0.3 = 1.0 s.
        timeModelBtn.transform.DOLocalMoveX(-150, 0.3f).SetEase(Ease.Linear).SetDelay(0.4f).OnComplete(() =>
         {
             scores[1].transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.Linear);
         });

        hundredBallBtn.transform.DOLocalMoveX(-150, 0.3f).SetEase(Ease.Linear).SetDelay(0.3f).OnComplete(() =>
         {
             scores[0].transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.Linear);
         });

        multiFrameBtn.transform.DOLocalMoveX(-150, 0.3f).SetEase(Ease.Linear).SetDelay(0.2f).OnComplete(() =>
         {
             scores[2].transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.Linear);
         });

        playBoardBtn.transform.DOLocalMoveX(-150, 0.3f).SetEase(Ease.Linear).SetDelay(0.1f).OnComplete(() =>
         {
             scores[3].transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.Linear);
         });

        endlessBtn.transform.DOLocalMoveX(-150, 0.3f).SetEase(Ease.Linear).OnComplete(() =>
         {
             scores[4].transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.Linear);
         });

        // Runs at once, so the texts are filled while the rows are still at zero scale.
        ShowStar();

    }

    /// <summary>
    /// ===显示最佳成绩===
    /// 排序：
    /// 无尽0
    /// 时间模式1
    /// 复式2
    /// 百球破3
    /// 碰壁4
    /// </summary>
    public void ShowStar()
    {

        // Maps a save slot to a display row: slot i is "BestScore" + i and its text goes to
        // scores[rowOfSlot[i]]. For example, slot 0 (endless) goes to row 4 and slot 3 goes to row 0.
        int[] rowOfSlot = new int[] { 4, 1, 2, 0, 3 };

        // PlayerPrefs.GetInt returns 0 for a missing key, so a mode that was never played shows
        // "0".
        for (int i = 0; i < 5; i++)
        {
            string key = "BestScore" + i;

            scores[rowOfSlot[i]].text = PlayerPrefs.GetInt(key).ToString();

            // Only one of the two language children under each row stays active.
            if (GameFacade.Instance.isChineseLanguge == 1)
            {
                scores[rowOfSlot[i]].transform.Find("score_Ch").gameObject.SetActive(true);
                scores[rowOfSlot[i]].transform.Find("score_En").gameObject.SetActive(false);
            }
            else
            {
                scores[rowOfSlot[i]].transform.Find("score_Ch").gameObject.SetActive(false);
                scores[rowOfSlot[i]].transform.Find("score_En").gameObject.SetActive(true);
            }
        }


        // ModeLevels uses the same slot order as the BestScore keys, so index 3 belongs to the
        // hundred-ball button and index 0 to endless.
        hundredBallBtn.transform.Find("Lv_Img/num").GetComponent<Text>().text = (PlayerPrefs.GetInt(RecordData.ModeLevels[3])).ToString();
        timeModelBtn.transform.Find("Lv_Img/num").GetComponent<Text>().text = (PlayerPrefs.GetInt(RecordData.ModeLevels[1])).ToString();
        multiFrameBtn.transform.Find("Lv_Img/num").GetComponent<Text>().text = (PlayerPrefs.GetInt(RecordData.ModeLevels[2])).ToString();
        playBoardBtn.transform.Find("Lv_Img/num").GetComponent<Text>().text = (PlayerPrefs.GetInt(RecordData.ModeLevels[4])).ToString();
        endlessBtn.transform.Find("Lv_Img/num").GetComponent<Text>().text = (PlayerPrefs.GetInt(RecordData.ModeLevels[0])).ToString();


    }

    public override void OnExit()
    {
        // OnExit assumes OnEnter has already run, since cg is only fetched there.
        cg.alpha = 0;
        cg.blocksRaycasts = false;



    }

    /// <summary>
    /// Plays the click sound, then asks PanelManager for the GameStart panel.
    /// </summary>
    public void OnBackClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        PanelManager.Instance.PopPanel(UIPanelType.GameStart);
    }

    /// <summary>
    /// The hundred-ball button maps to GameMode.CountMode. Each handler must set the model before
    /// GuideJudge, because GuideJudge branches on it.
    /// </summary>
    public void OnHundredBallClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        GameManager.Instance.model = GameMode.CountMode;

        GuideJudge();
    }

    public void OnTimeModelClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        GameManager.Instance.model = GameMode.TimeMode;

        GuideJudge();
    }

    public void OnMultiFrameClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        GameManager.Instance.model = GameMode.MultiMode;

        GuideJudge();
    }

    public void OnPlayBoardClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        GameManager.Instance.model = GameMode.BounceMode;

        GuideJudge();
    }

    public void OnEndlessClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        GameManager.Instance.model = GameMode.EndlessMode;
        GuideJudge();
    }


    /// <summary>
    /// 进入新手引导判断
    /// </summary>
    public void GuideJudge()
    {
        // "Tutorial" acts as two flags added together: 1 means the general tutorial was started, 2
        // means the bounce tutorial was. A missing key reads as 0.
        int guideNum = PlayerPrefs.GetInt("Tutorial");

        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        bool isToGameScene = false;
        if (GameManager.Instance.model == GameMode.BounceMode)
        {
            // Only values 0 and 1 lack the 2 flag. For example, 1 becomes 3 and CurTutorial
            // becomes 1.
            if (guideNum < 2)
            {
                PlayerPrefs.SetInt("Tutorial", guideNum += 2); // 2黄黑
                PlayerPrefs.SetInt(RecordData.CurTutorial, 1); // 1代表球撞墙

                GameFacade.Instance.LoadScene(1); // 进入游戏场景
                isToGameScene = true;
            }
        }
        else
        {
            // Values other than 1 and 3 lack the 1 flag. For example, 0 becomes 1 and 2 becomes 3,
            // with CurTutorial set to 0.
            if (guideNum != 1 && guideNum != 3)
            {
                PlayerPrefs.SetInt("Tutorial", guideNum += 1); // 1白黑
                PlayerPrefs.SetInt(RecordData.CurTutorial, 0); // 0代表一杆进洞

                GameFacade.Instance.LoadScene(1);
                isToGameScene = true;
            }
        }


        // Reached only when no tutorial was started, i.e. the chosen branch's flag was already
        // set.
        if (!isToGameScene)
        {
            PanelManager.Instance.PopPanel(UIPanelType.Game);
        }

    }

}

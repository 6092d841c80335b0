/*
 * Runs the settings panel. Awake picks the title for the current language. Each OnEnter resets the
 * title and three buttons off-screen and tweens them in, refreshes the sound icon and shows
 * GameFacade's log button, which OnExit hides again. The voice toggle works like the pause panel's
 * but uses the Sound_On/Sound_Off sprites on the button's "Image" child. The privacy button opens
 * the PPT panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class Setting : BasePanel
{

    CanvasGroup cg;

    public Text settingTex_CN;
    public Text settingTex_EN;
    Text settingTex;

    public Button homeBtn;
    public Button volumeBtn;
    public Button ppBtn;



    public Setting()
    {
        panelType = UIPanelType.Setting;
    }

    // Use this for initialization
    void Awake()
    {
        // English is the default; it is replaced only when the Chinese flag equals 1.
        settingTex = settingTex_EN;
        if (GameFacade.Instance.isChineseLanguge == 1)
        {
            settingTex_EN.gameObject.SetActive(false);
            settingTex_CN.gameObject.SetActive(true);
            settingTex = settingTex_CN;
        }
        else
        {
            settingTex_EN.gameObject.SetActive(true);
            settingTex_CN.gameObject.SetActive(false);
        }
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetMouseButtonDown(0))
        {
        }
    }

    public override void OnEnter()
    {
        if (cg == null)
        {
            cg = GetComponent<CanvasGroup>();
        }
        cg.alpha = 1;
        cg.blocksRaycasts = true;

        // Each button starts exactly 954 units below its target (for example -800 to 154), so all
        // three travel the same distance at the same speed.
        settingTex.transform.localPosition = new Vector3(0, 800, 0);
        homeBtn.transform.localPosition = new Vector3(0, -800, 0);
        volumeBtn.transform.localPosition = new Vector3(0, -954, 0);
        ppBtn.transform.localPosition = new Vector3(0, -1108, 0);

        settingTex.transform.DOLocalMoveY(428, 0.3f).SetEase(DG.Tweening.Ease.Linear);
        homeBtn.transform.DOLocalMoveY(154, 0.3f).SetEase(DG.Tweening.Ease.Linear);
        // Delays of 0, 0.2 and 0.4 s make the buttons arrive top to bottom, the last at 0.7 s.
        volumeBtn.transform.DOLocalMoveY(0, 0.3f).SetEase(DG.Tweening.Ease.Linear).SetDelay(0.2f);
        ppBtn.transform.DOLocalMoveY(-154, 0.3f).SetEase(Ease.Linear).SetDelay(0.4f);


        ShowStatus();

        // The log button belongs to GameFacade and is only visible while this panel is open;
        // OnExit hides it again.
        GameFacade.Instance.logBtn.gameObject.SetActive(true);


    }

    public override void OnExit()
    {
        cg.alpha = 0;
        cg.blocksRaycasts = false;


        GameFacade.Instance.logBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// The volume button must have a child named "Image" with an Image component, or this throws.
    /// </summary>
    public void ShowStatus()
  {
        if (GameFacade.Instance.IsVoiceEnabled())
        {
            volumeBtn.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/Sound_On");
        }
        else
        {
            volumeBtn.transform.Find("Image").GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/icon/Sound_Off");
        }
    }

    public void OnBackClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        PanelManager.Instance.PopPanel(UIPanelType.GameStart);
    }

    public void OnVoiceClick()
    {
        if (GameFacade.Instance.IsVoiceEnabled())
        {
            GameFacade.Instance.SetVoiceEnabled(false);
        }
        else
        {
            GameFacade.Instance.SetVoiceEnabled(true);
            VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        }
        ShowStatus();
    }

    /// <summary>
    /// These five handlers only play the click sound.
    /// </summary>
    public void OnCommentClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
    }
    public void OnShareclick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
    }
    public void OnMoreGameClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
    }
    public void OnRemoveADClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
    }
    public void OnNoCompleteVideoHint()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

    }

    /// <summary>
    /// Does the same as OnBackClick.
    /// </summary>
    public void OnHomeBtnClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        PanelManager.Instance.PopPanel(UIPanelType.GameStart);
    }

    public void OnPrivacyPolicyBtnClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        // The second argument is true here, while PPT closes with PopPanel(false); PPT then
        // draws itself on top.
        PanelManager.Instance.EnterPanel(UIPanelType.PPT, true);

    }

    public void OnTitleClick()
    {
        GameFacade.Instance.LogMessage("Setting");


        // Only in test mode, resetting "Tutorial" to 0 clears both flags, so ModeSelect's
        // GuideJudge starts both tutorials again.
        if (GameFacade.Instance.testMode)
        {
            PlayerPrefs.SetInt("Tutorial", 0);
        }
    }
}

/*
 * Runs the pause panel. Opening shows and unblocks its CanvasGroup, refreshes the sound icon,
 * hides the banner and shows the feed ad; closing hides the panel and the feed ad. The voice
 * toggles change GameFacade's flag and then call ShowStatus, so the icon always matches the flag.
 * Continue and home both close the panel with PopPanel(false), and home then also requests the
 * GameStart panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CalbeTor;

public class Pause : BasePanel
{
    public Image voiceImg;

    CanvasGroup cg;

    public Pause()
    {
        panelType = UIPanelType.Pause;
    }


    // Use this for initialization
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

        ShowStatus();

        LantaraSetup.instance.HiddenBanner();
        LantaraSetup.instance.ShowFeedAd();
    }

    public override void OnExit()
    {
        cg.alpha = 0;
        cg.blocksRaycasts = false;

        LantaraSetup.instance.HiddenFeedAd();

    }

    public void ShowStatus()
    {
        if (GameFacade.Instance.IsVoiceEnabled())
        {
            // Loaded by path under a Resources folder; a missing asset yields a null sprite.
            voiceImg.sprite = Resources.Load<Sprite>("Sprites/icon/music_On");
        }
        else
        {
            voiceImg.sprite = Resources.Load<Sprite>("Sprites/icon/music_Off");
        }
    }

    /// <summary>
    /// Closes the pause panel, returns to the start panel, and logs it.
    /// </summary>
    public void OnHomeBtnClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        PanelManager.Instance.PopPanel(false);
        PanelManager.Instance.PopPanel(UIPanelType.GameStart);

        GameFacade.Instance.LogMessage("OnGamePanelHomeBtnCkick");
    }


    /// <summary>
    /// The click sound plays only after sound is turned back on, so switching it off is silent.
    /// OnVoiceClick below does the same.
    /// </summary>
    public void OnVolumeBtnClick()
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



    public void OnContinueClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        // Closes only this panel and leaves whatever lies underneath.
        PanelManager.Instance.PopPanel(false);
    }

}

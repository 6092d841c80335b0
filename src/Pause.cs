using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CalbeTor;

/// <summary>
/// Pause overlay shown during play. It hides the banner ad while open and shows a feed ad that is
/// hidden again on close.
/// </summary>
public class Pause : BasePanel
{
    public Image voiceImg;

    CanvasGroup cg;

    public Pause()
    {
        uiType = UIPanelType.Pause;
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public override void DoShow()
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

    public override void DoClose()
    {
        cg.alpha = 0;
        cg.blocksRaycasts = false;

        LantaraSetup.instance.HiddenFeedAd();

    }

    public void ShowStatus()
    {
        // The sprite always follows the current sound state, so it also needs refreshing after
        // every toggle.
        if (GameFacade.Instance.GetSoundStatus())
        {
            voiceImg.sprite = Resources.Load<Sprite>("Sprites/icon/music_On");
        }
        else
        {
            voiceImg.sprite = Resources.Load<Sprite>("Sprites/icon/music_Off");
        }
    }

    /// <summary>
    /// Closes the pause panel, returns to the start panel, and tells the hosting page about it.
    /// </summary>
    public void OnHomeBtnClick()
    {
        VoiceManager.Instance.Play(VoiceManager.Instance.Sound_Button);

        UIManager.Instance.ClosePanel(false);
        UIManager.Instance.ShowPanel(UIPanelType.GameStart);

        GameFacade.Instance.SendToHtml("OnGamePanelHomeBtnCkick");
    }


    /// <summary>
    /// The click sound plays only after turning sound on, so turning it off stays silent.
    /// </summary>
    public void OnVolumeBtnClick()
    {
        if (GameFacade.Instance.GetSoundStatus())
        {
            GameFacade.Instance.SetMusic(false);
        }
        else
        {
            GameFacade.Instance.SetMusic(true);
            VoiceManager.Instance.Play(VoiceManager.Instance.Sound_Button);
        }
        ShowStatus();
    }
    public void OnVoiceClick()
    {
        if (GameFacade.Instance.GetSoundStatus())
        {
            GameFacade.Instance.SetMusic(false);
        }
        else
        {
            GameFacade.Instance.SetMusic(true);
            VoiceManager.Instance.Play(VoiceManager.Instance.Sound_Button);
        }
        ShowStatus();
    }



    public void OnContinueClick()
    {
        VoiceManager.Instance.Play(VoiceManager.Instance.Sound_Button);

        UIManager.Instance.ClosePanel(false);
    }

}

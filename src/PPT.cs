/*
 * Shows a text panel. Its body text is captured once in Awake and set again on every open with two
 * leading full-width spaces. Opening raises the panel above its siblings and hides the banner;
 * closing hides the feed ad and pops the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using CalbeTor;

public class PPT : BasePanel
{
    public Text text;

    private string str;

    CanvasGroup cg;

    public PPT()
    {
        panelType = UIPanelType.Pause;
    }

    private void Awake()
    {
        str = text.text;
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
        transform.SetAsLastSibling();

        ShowStatus();

        LantaraSetup.instance.HiddenBanner();

        // Builds from the cached original, not the current text, so opening the panel again never
        // stacks the indent.
        text.text = "　　" + str;
    }

    public override void OnExit()
    {
        cg.alpha = 0;
        cg.blocksRaycasts = false;

        LantaraSetup.instance.HiddenFeedAd();


    }

    public void ShowStatus()
    {

    }

    public void OnCloseBtnClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        PanelManager.Instance.PopPanel(false);
    }

}

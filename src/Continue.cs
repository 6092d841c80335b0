/*
 * Runs the revive countdown panel. OnEnter shows it, restarts the countdown from time seconds,
 * hides the banner in favour of a feed ad, and picks the ad-relive or star-relive button from the
 * last segment of the package name. TimeCount drains countTime each frame in unscaled seconds,
 * redraws the circle and number, and at zero pops the panel and ends the game. The revive handlers
 * revive the player, clear reliveable, pop the panel and stop the countdown; isPauseCount freezes
 * the countdown while an ad video plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Continue : BasePanel
{
    private CanvasGroup canvasGroup;
    public Image timeCircle;
    public Text numText;
    public Coroutine timeCount;
    /// <summary>
    /// Full countdown length in seconds; countTime is reset to this value on every OnEnter.
    /// </summary>
    public float time = 10;
    public float countTime = 5;
    /// <summary>
    /// While true, TimeCount keeps redrawing but stops subtracting time.
    /// </summary>
    bool isPauseCount = false;
    public Transform starCrazy, ADCrazy;

    public Continue()
    {
        panelType = UIPanelType.Continue;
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
        if (canvasGroup == null)
        {
            canvasGroup = this.GetComponent<CanvasGroup>();
            
        }
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        this.enabled = true;
        countTime = time;
        // Started by name so StopCoroutine("TimeCount") in StopCount can find it.
        timeCount = StartCoroutine("TimeCount");
        CalbeTor.LantaraSetup.instance.HiddenBanner();
        CalbeTor.LantaraSetup.instance.ShowFeedAd();
        isPauseCount = false;
        // For example, "com.example.game" yields "game"; Split always returns at least one
        // element.
        string pkgName = Application.identifier;
        string[] pkg = pkgName.Split('.');
        string channelName = string.Empty;
        if (pkg.Length > 0)
        {
            channelName = pkg[pkg.Length - 1];
        }
        // Only one channel suffix gets the star-relive button; every other suffix gets the ad
        // button.
        if (!channelName.Equals("huawei"))
        {
            ADCrazy.gameObject.SetActive(true);
            starCrazy.gameObject.SetActive(false);
        }
        else
        {
            ADCrazy.gameObject.SetActive(false);
            starCrazy.gameObject.SetActive(true);
        }
    }

    public override void OnExit()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        CalbeTor.LantaraSetup.instance.HiddenFeedAd();
    }
    private void UpdateTimeDisplay()
    {
        // The fill falls from 1 to 0. Adding 1 before truncating makes 4.3 s display "5" and 0.2 s
        // display "1", so "0" never shows.
        timeCircle.fillAmount = countTime / time;
        numText.text = ((int)(countTime + 1)).ToString();
    }

    public void OnAdClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        // In test mode the player is revived at once, without a video.
        if (GameFacade.Instance.testMode)
        {
            GameManager.Instance.Relive();
            GameManager.Instance.reliveable = false;
            PanelManager.Instance.PopPanel(false);
            GameManager.Instance.scored = true;
            StopCount();
        }
        else
        {
            if (!CalbeTor.VideoAD.instance.VideoReady())
            {
                GameFacade.Instance.ShowPopText("暂无资源！");
                return;
            }
            CalbeTor.VideoAD.instance.SetRewardCallback(() =>
            {
                GameManager.Instance.Relive();
                GameManager.Instance.reliveable = false;
                PanelManager.Instance.PopPanel(false);
                GameManager.Instance.scored = true;
                StopCount();
                isPauseCount = false;
                OnResume(false);
            });
            // The panel is paused and the countdown frozen around the video; the reward callback
            // unfreezes the countdown and resumes the panel.
            OnPause(true);
            CalbeTor.VideoAD.instance.ShowADVideo("Continue Panel");
            isPauseCount = true;
        }

    }

    public void OnStarReliveClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        // Costs 150 stars. With 149, a pop-up text is shown and nothing is spent.
        if (GameManager.Instance.starCount < 150)
        {
            GameFacade.Instance.ShowPopText("数量不足");
            return;
        }
        GameManager.Instance.starCount -= 150;
        GameManager.Instance.Relive();
        GameManager.Instance.reliveable = false;
        PanelManager.Instance.PopPanel(false);
        GameManager.Instance.scored = true;
        StopCount();
        OnResume(false);
    }
    IEnumerator TimeCount()
    {
        // Yielding a float waits one frame, and unscaled delta time keeps the countdown moving
        // while timeScale is zero.
        while (countTime > 0)
        {
            if (!isPauseCount)
            {
                countTime -= Time.unscaledDeltaTime;
            }
            UpdateTimeDisplay();
            yield return countTime;
        }
        // This timeout path ends the game and disables the component, which stops its Update
        // calls.
        PanelManager.Instance.PopPanel(false);
        GameManager.Instance.GameOver();
        this.enabled = false;
    }
    public void OnCloseBtnClick()
    {
        // Closing starts the relive cooldown for the current model, passed as an int, and then
        // ends the game at once.
        GameManager.Instance.StartReliveCooldown((int)GameManager.Instance.model);
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        PanelManager.Instance.PopPanel(false);
        GameManager.Instance.GameOver();
        StopCount();
    }

    /// <summary>
    /// Stops TimeCount by name and by handle; StopAllCoroutines also halts any other coroutine
    /// running on this component.
    /// </summary>
    public void StopCount()
    {
        StopCoroutine("TimeCount");
        StopCoroutine(timeCount);


        StopAllCoroutines();
    }
}

/*
 * Shows the star shop panel. OnEnter makes the CanvasGroup visible and clickable, picks the title
 * for the current language, and plays DOTween entrance animations on unscaled time so they still
 * run while the game is paused; OnExit hides the panel again. Each button handler plays a click
 * sound and, in test mode, adds stars to GameManager.Instance.starCount. The movie button grants
 * 50 stars, closes the panel and starts RefreshCountDown, which swaps that button's icon for a
 * timer and blocks further presses until the timer runs out.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Buy : BasePanel
{

    /// <summary>
    /// Fetched on the first OnEnter and cached, so OnExit expects OnEnter to have run at least
    /// once.
    /// </summary>
    private CanvasGroup canvasGroup;
    public Transform title_CN, title_EN;
    public Transform[] btns;
    public Text starText;
    public Transform backBtn, star, cop;
    /// <summary>
    /// Length of the movie button cooldown in seconds; refreshTime holds the seconds left while the
    /// countdown runs.
    /// </summary>
    public float timeRefresh = 30;
    private float refreshTime;

    public Buy()
    {
        panelType = UIPanelType.Buy;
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
        Transform title;
        // A return value of 1 selects the Chinese title, and any other value selects the English
        // one.
        if (CalbeTor.Common.instance.isChineseLanguge() == 1)
        {
            title = title_CN;
            title_CN.gameObject.SetActive(true);
            title_EN.gameObject.SetActive(false);
        }
        else
        {
            title = title_EN;
            title_CN.gameObject.SetActive(false);
            title_EN.gameObject.SetActive(true);
        }
        // The star grows from zero scale after a 0.2 s delay; SetUpdate(true) runs each tween on
        // unscaled time.
        star.localScale = Vector3.zero;
        star.DOScale(new Vector3(1f,1f,1f),0.2f).SetDelay(0.2f).SetUpdate(true);
        cop.localPosition = new Vector3(880f, 484f, 0f);
        cop.DOLocalMoveX(0f,0.2f).SetUpdate(true);
        // The title drops from y 800 to 516 after 0.1 s, just behind the panel sliding in from the
        // right.
        title.localPosition = new Vector3(0f, 800f, 0f);
        title.DOLocalMoveY(516f,0.2f).SetDelay(0.1f).SetUpdate(true);
        // Moving from x -501 to -250 while adding a full -360 degree turn, both linear over 0.8 s,
        // makes the back button appear to roll into place.
        backBtn.transform.localPosition = new Vector3(-501f, 510f, 0f);
        backBtn.transform.DOLocalMoveX(-250f,0.8f).SetEase(Ease.Linear).SetUpdate(true);
        backBtn.transform.DOLocalRotate(new Vector3(0f, 0f, -360f), 0.8f,RotateMode.LocalAxisAdd).SetEase(Ease.Linear).SetUpdate(true);

        // The buttons start off screen, alternating left and right at x ±760 and spaced 154 apart
        // vertically. They slide to x 0 with a 0.1 s stagger, so the fifth starts at 0.4 s and
        // lands at 0.7 s. btns must hold at least five entries.
        btns[0].localPosition = new Vector2(-760, 308);
        btns[1].localPosition = new Vector2(760, 154);
        btns[2].localPosition = new Vector2(-760, 0);
        btns[3].localPosition = new Vector2(760, -154);
        btns[4].localPosition = new Vector2(-760, -308);
        btns[0].DOLocalMoveX(0f, 0.3f).SetUpdate(true);
        btns[1].DOLocalMoveX(0f, 0.3f).SetDelay(0.1f).SetUpdate(true);
        btns[2].DOLocalMoveX(0f, 0.3f).SetDelay(0.2f).SetUpdate(true);
        btns[3].DOLocalMoveX(0f, 0.3f).SetDelay(0.3f).SetUpdate(true);
        btns[4].DOLocalMoveX(0f, 0.3f).SetDelay(0.4f).SetUpdate(true);
        // The count is refreshed on every entry, so the label matches starCount at the moment the
        // panel opens.
        UpdateStarText();
    }
    /// <summary>
    /// False while RefreshCountDown runs; the coroutine sets it back to true when it finishes.
    /// </summary>
    bool canClick = true;

    public override void OnExit()
    {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
    }
    public void UpdateStarText()
    {

        // For example, 120 stars displays "×120".
        starText.text = "×" + GameManager.Instance.starCount.ToString();



    }
    public void OnMoiveClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        if (GameFacade.Instance.testMode)
        {

            // Presses during the cooldown are ignored, although the click sound has already
            // played.
            if(!canClick)
            {
                return;
            }
            if (!GameFacade.Instance.testMode)
            {
                if (!CalbeTor.VideoAD.instance.VideoReady())
                {
                    GameFacade.Instance.ShowPopText("No ready");
                    return;
                }
                // Stars are granted only when the video's reward callback fires, not when the
                // video starts.
                CalbeTor.VideoAD.instance.SetRewardCallback(() =>
                {
                    GameManager.Instance.starCount += 50;
                    PanelManager.Instance.PopPanel(true);

                    // refreshTime is reset before the coroutine starts, because the coroutine
                    // counts this field down.
                    refreshTime = timeRefresh;
                    StartCoroutine(RefreshCountDown());
                });
                CalbeTor.VideoAD.instance.ShowADVideo("Buy panel");
            }
            else
            {
                GameManager.Instance.starCount += 50;
                PanelManager.Instance.PopPanel(true);

                refreshTime = timeRefresh;
                StartCoroutine(RefreshCountDown());
            }
        }
    }
    IEnumerator RefreshCountDown()
    {
        canClick = false;
        // Expects btns[0] to have children named "number" and "movie_Btn".
        btns[0].Find("number").gameObject.SetActive(true);
        btns[0].Find("movie_Btn").gameObject.SetActive(false);
        // The loop runs while refreshTime is at least 0, so 30 shows "00:30" down to "00:00",
        // which takes 31 one-second ticks. D2 pads single digits, so 5 becomes "00:05".
        while (refreshTime >= 0)
        {
            btns[0].Find("number").GetComponent<Text>().text = "00:" + string.Format("{0:D2}", (int)refreshTime);
            yield return new WaitForSeconds(1f);
            refreshTime--;
        }
        canClick = true;
        btns[0].Find("number").gameObject.SetActive(false);
        btns[0].Find("movie_Btn").gameObject.SetActive(true);
    }


    /// <summary>
    /// In test mode this adds 300 stars; the next three handlers add 700, 1500 and 5000 in the same
    /// way.
    /// </summary>
    public void OnBuy1Click()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        if (GameFacade.Instance.testMode)
        {
            GameManager.Instance.starCount += 300;

        }
        else
        {

        }
    }
    public void OnBuy2Click()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        if (GameFacade.Instance.testMode)
        {
            GameManager.Instance.starCount += 700;
        }
        else
        {

        }

    }
    public void OnBuy3Click()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        if (GameFacade.Instance.testMode)
        {
            GameManager.Instance.starCount += 1500;


        }
        else
        {

        }
    }
    public void OnBuy4Click()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        if (GameFacade.Instance.testMode)
        {
            GameManager.Instance.starCount += 5000;

        }
        else
        {

        }

    }
    /// <summary>
    /// Closes the panel through PopPanel(true), the same call the movie reward makes.
    /// </summary>
    public void OnBackClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        PanelManager.Instance.PopPanel(true);
    }

}

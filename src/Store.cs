/*
 * Runs the skin store panel, which has a ball tab and a board tab; each tab is a grid whose
 * children are named with a number after an underscore. Ownership and the current choice live in
 * PlayerPrefs: the key built from RecordData.StoreBall or RecordData.StoreBoard plus the index
 * holds 1 once the item is bought, and SelectedBall or SelectedBoard holds the chosen index.
 * UpdateViews rebuilds every cell from those keys and the star count, and each select handler
 * changes the keys and then calls it again. UpdateViews depends on Awake having renamed the
 * buttons it looks up by name.
 */
using System.Collections.Generic;
using DG.Tweening;
using CalbeTor;
using UnityEngine;
using UnityEngine.UI;

public class Store : BasePanel
{
    public ScrollRect ballScrollRect;
    public ScrollRect boardScrollRect;
    public GridLayoutGroup ballGroup;
    public GridLayoutGroup boardGroup;
    private CanvasGroup canvasGroup;

    /// <summary>
    /// Only the owned, selected cell gets this outline colour; UpdateViews resets every other
    /// outline to white.
    /// </summary>
    public Color selectColor = new Color(51f / 255f, 255f / 255f, 1f / 255f);
    public Transform title_CN;
    public Transform title_EN;
    /// <summary>
    /// Holds whichever of title_CN or title_EN OnEnter picked, so the drop-in animation moves the
    /// visible title.
    /// </summary>
    Transform title;
    public Text starText;
    public Button backBtn;

    public List<Image> pageP;
    public Sprite solidCircle, circle;

    public Store()
    {
        panelType = UIPanelType.Store;
    }



    private void Awake()
    {
        // On the second child of each grid, the channel check decides which button answers to the
        // name "star" for UpdateViews. On other channels the AD button takes that name and the old
        // star button becomes "backup". On the matched channel the AD button becomes "backup" and
        // the star button keeps its name. Either way, "backup" is hidden below.
        if (!GameFacade.Instance.channel.Equals("huawei"))
        {
            ballGroup.transform.GetChild(1).Find("selectBtn/star").name = "backup";
            ballGroup.transform.GetChild(1).Find("selectBtn/AD").name = "star";

            boardGroup.transform.GetChild(1).Find("selectBtn/star").name = "backup";
            boardGroup.transform.GetChild(1).Find("selectBtn/AD").name = "star";
        }
        else
        {
            ballGroup.transform.GetChild(1).Find("selectBtn/AD").name = "backup";

            boardGroup.transform.GetChild(1).Find("selectBtn/AD").name = "backup";
        }
        ballGroup.transform.GetChild(1).Find("selectBtn/backup").gameObject.SetActive(false);
        boardGroup.transform.GetChild(1).Find("selectBtn/backup").gameObject.SetActive(false);
    }


    // Use this for initialization
    void Start()
    {
        // Start opens the ball tab for the first display, and OnEnter opens it again on every
        // later entry.
        OnBallClick();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void OnEnter()
    {

        // The CanvasGroup is fetched here on first entry. OnExit, OnPause and OnResume use it
        // without a check, so they depend on OnEnter having run first.
        if (canvasGroup == null)
        {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;

        // A value of 1 selects the Chinese labels, and any other value selects English. The labels
        // in both tabs are switched, so the hidden tab already matches when the player changes
        // tabs.
        if (GameFacade.Instance.isChineseLanguge == 1)
        {
            title = title_CN;
            title.gameObject.SetActive(true);
            title_EN.gameObject.SetActive(false);

            transform.Find("B-ball/BallBtn/Text_Ch").gameObject.SetActive(true);
            transform.Find("B-ball/BallBtn/Text_En").gameObject.SetActive(false);
            transform.Find("B-ball/BanBtn/Text_Ch").gameObject.SetActive(true);
            transform.Find("B-ball/BanBtn/Text_En").gameObject.SetActive(false);

            transform.Find("Ban/BallBtn/Text_Ch").gameObject.SetActive(true);
            transform.Find("Ban/BallBtn/Text_En").gameObject.SetActive(false);
            transform.Find("Ban/BanBtn/Text_Ch").gameObject.SetActive(true);
            transform.Find("Ban/BanBtn/Text_En").gameObject.SetActive(false);
        }
        else
        {
            title_CN.gameObject.SetActive(false);

            title = title_EN;
            title.gameObject.SetActive(true);

            transform.Find("B-ball/BallBtn/Text_Ch").gameObject.SetActive(false);
            transform.Find("B-ball/BallBtn/Text_En").gameObject.SetActive(true);
            transform.Find("B-ball/BanBtn/Text_Ch").gameObject.SetActive(false);
            transform.Find("B-ball/BanBtn/Text_En").gameObject.SetActive(true);

            transform.Find("Ban/BallBtn/Text_Ch").gameObject.SetActive(false);
            transform.Find("Ban/BallBtn/Text_En").gameObject.SetActive(true);
            transform.Find("Ban/BanBtn/Text_Ch").gameObject.SetActive(false);
            transform.Find("Ban/BanBtn/Text_En").gameObject.SetActive(true);
        }
        //star
        starText.transform.parent.localScale = Vector3.zero;
        // SetUpdate(true) runs the tween on unscaled time, so it still plays when Time.timeScale
        // is 0. The star counter grows from zero to full size over 0.2s after a 0.2s delay.
        starText.transform.parent.DOScale(Vector3.one, 0.2f).SetDelay(0.2f).SetUpdate(true);
        //back
        backBtn.transform.localPosition = new Vector3(-501, 510);
        // The back button is reset to x -501 on each entry and slides to -250 over 0.8s.
        // FastBeyond360 makes the -360 rotation a full spin instead of no turn at all.
        backBtn.transform.DOLocalMoveX(-250, 0.8f).SetEase(Ease.OutBounce);
        backBtn.transform.DOLocalRotate(new Vector3(0, 0, -360), 0.8f, RotateMode.FastBeyond360).SetEase(Ease.OutBounce);

        //Text
        title.localPosition = new Vector3(0, 800);
        // The title is placed at y 800 and drops to 516 over 0.4s, starting after 0.1s.
        title.DOLocalMoveY(516, 0.4f).SetDelay(0.1f).SetUpdate(true);
        UpdateViews();
        OnBallClick();
        // The banner shown here is hidden again in OnExit.
        LantaraSetup.instance.ShowBanner();
    }

    public override void OnExit()
    {
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
        LantaraSetup.instance.HiddenBanner();
    }
    /// <summary>
    /// With the default of true, the panel stays drawn but stops taking input while another panel
    /// is on top; passing false also hides it.
    /// </summary>
    public override void OnPause(bool visible = true)
    {
        if (!visible)
        {
            canvasGroup.alpha = 0f;
        }

        canvasGroup.blocksRaycasts = false;
    }

    /// <summary>
    /// Alpha is restored only when true is passed, but input is always re-enabled. UpdateViews then
    /// shows any change to stars or ownership made while the panel was paused.
    /// </summary>
    public override void OnResume(bool visible = false)
    {
        if (visible)
        {
            canvasGroup.alpha = 1;
        }
        canvasGroup.blocksRaycasts = true;
        UpdateViews();
    }

    public void UpdateViews()
    {
        // For example, 420 stars shows as "×420".
        starText.text = "×" + GameManager.Instance.starCount.ToString();

        for (int i = 0; i < ballGroup.transform.childCount; i++)
        {
            Transform skin = ballGroup.transform.GetChild(i);
            // A child named "ball_3" gives index 3. A name with no underscore has no second part,
            // so the lookup throws.
            int index = int.Parse(skin.name.Split('_')[1]);
            Transform btn = skin.Find("selectBtn");
            Transform outline = skin.Find("Outline");
            Transform mask = skin.Find("BallMask");

            btn.Find("select_Text").GetComponent<Text>().text = SettingText.Instance.select;

            outline.GetComponent<Image>().color = Color.white;
            // GetInt returns 0 for a missing key, so an item that was never bought shows as
            // locked.
            if (PlayerPrefs.GetInt(RecordData.StoreBall + index) == 1)
            {
                btn.Find("star").gameObject.SetActive(false);
                skin.Find("ball").gameObject.SetActive(true);
                mask.gameObject.SetActive(false);

                // Only an owned item can show as selected. The selected one gets the hook and the
                // green outline, and every other owned item shows the select label.
                if (PlayerPrefs.GetInt("SelectedBall") == index)
                {
                    outline.GetComponent<Image>().color = selectColor;
                    btn.Find("Hook").gameObject.SetActive(true);
                    btn.Find("select_Text").gameObject.SetActive(false);
                }
                else
                {
                    btn.Find("select_Text").gameObject.SetActive(true);
                    btn.Find("Hook").gameObject.SetActive(false);
                }
            }
            else
            {
                mask.gameObject.SetActive(true);
                btn.Find("star").gameObject.SetActive(true);
                //星星数量
                Text text = btn.Find("star").GetComponentInChildren<Text>();
                if (text != null)
                {
                    // The price shown matches the 300 stars that OnBallSelect charges.
                    text.text = 300.ToString();
                }
                btn.Find("Hook").gameObject.SetActive(false);
                btn.Find("select_Text").gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < boardGroup.transform.childCount; i++)
        {
            Transform skin = boardGroup.transform.GetChild(i);
            // Board cells follow the same naming rule, so "ban_2" gives index 2.
            int index = int.Parse(skin.name.Split('_')[1]);
            Transform btn = skin.Find("selectBtn");
            Transform outline = skin.Find("Outline");
            Transform mask = skin.Find("banMask");
            Transform ad = skin.Find("lock");

            btn.Find("select_Text").GetComponent<Text>().text = SettingText.Instance.select;

            outline.GetComponent<Image>().color = Color.white;
            if (PlayerPrefs.GetInt(RecordData.StoreBoard + index) == 1)
            {
                btn.Find("star").gameObject.SetActive(false);
                skin.Find("ban").gameObject.SetActive(true);
                ad.gameObject.SetActive(false);
                mask.GetComponent<Image>().color = Color.white;
                // Sibling index 0 puts banMask behind the other children of an owned cell, and
                // index 1 below places it above the first child of a locked one.
                mask.SetSiblingIndex(0);  //调整层级

                if (PlayerPrefs.GetInt("SelectedBoard") == index)
                {
                    outline.GetComponent<Image>().color = selectColor;
                    btn.Find("Hook").gameObject.SetActive(true);
                    btn.Find("select_Text").gameObject.SetActive(false);
                }
                else
                {
                    btn.Find("select_Text").gameObject.SetActive(true);
                    btn.Find("Hook").gameObject.SetActive(false);                  
                }
            }
            else
            {
                ad.gameObject.SetActive(true);
                mask.SetSiblingIndex(1);//调整层级

                btn.Find("star").gameObject.SetActive(true);
                //星星数量
                Text text = btn.Find("star").GetComponentInChildren<Text>();
                if (text != null)
                {
                    // The price shown matches the 500 stars that OnBoardSelect charges.
                    text.text = 500.ToString();
                }
                btn.Find("Hook").gameObject.SetActive(false);
                btn.Find("select_Text").gameObject.SetActive(false);
            }
        }
    }

    public void OnBackBtnClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        // Back pops panels down to the GameStart panel.
        PanelManager.Instance.PopPanel(UIPanelType.GameStart);
    }
    public void OnBallClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        Transform content = transform.Find("B-ball");
        content.gameObject.SetActive(true);
        transform.Find("Ban").gameObject.SetActive(false);
    }
    public void OnBoardClick()
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);
        Transform content = transform.Find("Ban");
        content.gameObject.SetActive(true);
        transform.Find("B-ball").gameObject.SetActive(false);
    }

    public void OnBallSelect(int index)
    {
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        // An owned ball is only made current, with no cost.
        if (PlayerPrefs.GetInt(RecordData.StoreBall + index) == 1)
        {
            PlayerPrefs.SetInt("SelectedBall", index);
            UpdateViews();
        }
        else
        {
            // On other channels, ball 2 is unlocked by a rewarded video instead of stars.
            // Ownership, selection and the refresh happen only in the reward callback.
            if (index == 2 && !GameFacade.Instance.channel.Equals("huawei"))
            {
                if (!CalbeTor.VideoAD.instance.VideoReady())
                {
                    GameFacade.Instance.ShowPopText("暂无资源！");
                    return;
                }
                CalbeTor.VideoAD.instance.SetRewardCallback(() =>
                {
                    PlayerPrefs.SetInt(RecordData.StoreBall + index, 1);
                    PlayerPrefs.SetInt("SelectedBall", index);
                    UpdateViews();
                });

                CalbeTor.VideoAD.instance.ShowADVideo("reward ball");
            }
            else
            {
                // With 250 stars the player gets the StarNotEnough panel, or a popup text on the
                // matched channel. With 420 stars the ball is bought, 120 stars remain, and it
                // becomes the selection.
                if (PlayerPrefs.GetInt(RecordData.StarCount) < 300)//星星不足
                {
                    if (GameFacade.Instance.channel.Equals("huawei"))
                    {
                        GameFacade.Instance.ShowPopText("数量不足");
                    }
                    else
                    {
                        PanelManager.Instance.EnterPanel(UIPanelType.StarNotEnough, true);
                    }

                    return;
                }
                else
                {
                    GameManager.Instance.starCount -= 300;
                    PlayerPrefs.SetInt(RecordData.StoreBall + index, 1);
                    PlayerPrefs.SetInt("SelectedBall", index);
                    UpdateViews();
                }

            }

        }
    }
    public void OnBoardSelect(int index)
    {

        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        // An owned board is only made current, with no cost.
        if (PlayerPrefs.GetInt(RecordData.StoreBoard + index) == 1)
        {
            PlayerPrefs.SetInt("SelectedBoard", index);
            UpdateViews();
        }
        else
        {

            // On other channels, board 2 is unlocked by a rewarded video instead of stars, and it
            // is granted and selected in the reward callback.
            if (index == 2 && !GameFacade.Instance.channel.Equals("huawei"))
            {
                if (!CalbeTor.VideoAD.instance.VideoReady())
                {
                    GameFacade.Instance.ShowPopText("暂无资源！");
                    return;
                }
                CalbeTor.VideoAD.instance.SetRewardCallback(() =>
                {
                    PlayerPrefs.SetInt(RecordData.StoreBoard + index, 1);
                    PlayerPrefs.SetInt("SelectedBoard", index);
                    UpdateViews();
                });

                CalbeTor.VideoAD.instance.ShowADVideo("reward board");
            }
            else
            {
                // Boards cost 500 stars. For example, 600 stars buys a board, leaves 100 and
                // selects it, while 499 stars leads to the same shortage handling as balls.
                if (PlayerPrefs.GetInt(RecordData.StarCount) < 500)//星星不足
                {
                    if (GameFacade.Instance.channel.Equals("huawei"))
                    {
                        GameFacade.Instance.ShowPopText("数量不足");
                    }
                    else
                    {
                        PanelManager.Instance.EnterPanel(UIPanelType.StarNotEnough, true);
                    }
                    
                    return;
                }
                else
                {
                    GameManager.Instance.starCount -= 500;
                    PlayerPrefs.SetInt(RecordData.StoreBoard + index, 1);
                    PlayerPrefs.SetInt("SelectedBoard", index);
                    UpdateViews();
                }
            }
        }
    }
}

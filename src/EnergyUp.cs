/*
 * Runs the upgrade panel, where stars are spent to raise the level of five game modes and of the
 * crazy state. Each is shown as a row in lvUpBtns: indices 0–4 are the modes and 5 is the crazy
 * row. OnEnter picks the Chinese or English texts, tweens the rows, title, back button and star
 * counter into place with DOTween, and then calls CheckLevel, which reads saved levels and
 * experience and redraws every row. An upgrade click checks the cost against GameManager's
 * starCount, deducts it, saves the new level with experience reset to zero, and starts
 * LvUpProcess. That coroutine animates the row's bar and only then redraws the row and re-enables
 * its button. OnUpClick and OnDownClick scroll all rows in 160-unit steps, bounded by pageCount.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections.Generic;
using CalbeTor;

/// <summary>
/// BasePanel subclass whose enter, exit, pause and resume overrides show and hide it through a
/// CanvasGroup rather than by deactivating the GameObject.
/// </summary>
public class EnergyUp : BasePanel
{
    #region 页面属性参数
    private CanvasGroup canvasGroup;
    public Text starText;
    public List<Transform> lvUpBtns; //0-5对应当前样式中5个模式按钮，5为疯狂按钮，6为新增的当前升级读条状态按钮
    public Text titleText_CN;
    public Text titleText_EN;
    public Text crazyText_CN;
    public Text crazyText_EN;
    public Text energyText_CN;
    public Text energyText_EN;
    public Transform backBtn;
    public Transform crazyBuyBtn;
    private Transform tittleGroup;
    #endregion
    private Coroutine crazyUpProcess;
    private Coroutine lvUpPrecess;

    public Button improveLvUpBtn;
    private float tmpCrazyTime;
    private float crazyTotalTime;
    /// <summary>
    /// Scroll position of the rows in 160-unit steps. -1 is the layout OnEnter sets, and OnUpClick
    /// and OnDownClick keep it between -1 and 1.
    /// </summary>
    private int pageCount = -1;

    public EnergyUp()
    {
        panelType = UIPanelType.EnergyUp;
    }

    // Use this for initialization
    void Start()
    {
        // The crazy upgrade handler is registered in code here; no other handler in this class is
        // given a listener.
        improveLvUpBtn.onClick.AddListener(ImproveCrazyClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void OnEnter()
    {
        // The CanvasGroup is cached on first enter; OnExit, OnPause and OnResume assume it has
        // already been set here.
        if (canvasGroup == null) canvasGroup = GetComponent<CanvasGroup>();
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;

        // A value of 1 selects the Chinese texts; any other value shows the English ones.
        if (GameFacade.Instance.isChineseLanguge == 1)
        {
            tittleGroup = titleText_CN.transform;
            tittleGroup.gameObject.SetActive(true);
            titleText_EN.gameObject.SetActive(false);
            //crazy--
            crazyText_CN.gameObject.SetActive(true);
            energyText_CN.gameObject.SetActive(true);
            crazyText_EN.gameObject.SetActive(false);
            energyText_EN.gameObject.SetActive(false);
            //按钮--
            lvUpBtns[5].Find("crazy/num_Ch").gameObject.SetActive(true);
            lvUpBtns[5].Find("crazy/num_En").gameObject.SetActive(false);
            lvUpBtns[5].Find("Lv right/up_text_CN").gameObject.SetActive(true);
            lvUpBtns[5].Find("Lv right/up_text_EN").gameObject.SetActive(false);
            // Shows the Chinese crazy line on every row in the list, the crazy row included, while
            // the English branch below reaches rows 0 to 4 by index.
            foreach (Transform item in lvUpBtns)
            {
                item.Find("crazy/num_Ch").gameObject.SetActive(true);
                item.Find("crazy/num_En").gameObject.SetActive(false);
            }
        }
        else
        {
            titleText_CN.gameObject.SetActive(false);
            tittleGroup = titleText_EN.transform;
            tittleGroup.gameObject.SetActive(true);
            //crazy--
            crazyText_CN.gameObject.SetActive(false);
            energyText_CN.gameObject.SetActive(false);
            crazyText_EN.gameObject.SetActive(true);
            energyText_EN.gameObject.SetActive(true);
            //按钮--
            lvUpBtns[5].Find("crazy/num_Ch").gameObject.SetActive(false);
            lvUpBtns[5].Find("crazy/num_En").gameObject.SetActive(true);
            lvUpBtns[5].Find("Lv right/up_text_CN").gameObject.SetActive(false);
            lvUpBtns[5].Find("Lv right/up_text_EN").gameObject.SetActive(true);
            for (int i = 0; i < 5; i++)
            {
                lvUpBtns[i].Find("crazy/num_Ch").gameObject.SetActive(false);
                lvUpBtns[i].Find("crazy/num_En").gameObject.SetActive(true);
            }
        }

        pageCount = -1;
        // Top-to-bottom display order: crazy row first, then modes 1, 3, 2, 4 and 0. Its six
        // entries are indexed by i, one per row.
        List<int> btnSequence = new List<int> { 5, 1, 3, 2, 4, 0 };
        for (int i = 0; i < lvUpBtns.Count; i++)
        {
            Transform lv_btn = lvUpBtns[btnSequence[i]];
            // Row i starts at y = -700 - 160i and rises 1100 units to 400 - 160i. For example, the
            // crazy row goes from -700 to 400 and mode 0 (i = 5) goes from -1500 to -400.
            int tmpTargetY = -700 - 160 * i;
            lv_btn.localPosition = new Vector3(0, tmpTargetY, 0);
            lv_btn.DOLocalMoveY(tmpTargetY + 1100, 0.4f);
        }

        starText.transform.parent.localScale = Vector3.zero;
        // SetUpdate(true) runs this tween on unscaled time, so it still plays when Time.timeScale
        // is zero; the row and back-button tweens lack it.
        starText.transform.parent.DOScale(Vector3.one, 0.2f).SetDelay(0.2f).SetUpdate(true);

        backBtn.transform.localPosition = new Vector3(-501, 510f, 0);
        // Starts at x = -501 and slides to x = -250 in 0.8 s while turning a full -360 degrees
        // around z. Both tweens are linear, so the spin keeps pace with the slide.
        backBtn.transform.DOLocalMoveX(-250, 0.8f).SetEase(Ease.Linear);
        backBtn.transform.DOLocalRotate(new Vector3(0, 0, -360f), 0.8f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear);

        tittleGroup.localPosition = new Vector3(0, 800f, 0);
        // Drops the chosen title from y = 800 to 516 after a 0.1 s delay, so it lands just after
        // the rows start moving.
        tittleGroup.DOLocalMoveY(516f, 0.4f).SetDelay(0.1f).SetUpdate(true);

        // Runs after the layout so every row shows the saved levels and costs as soon as the panel
        // opens.
        CheckLevel();

        CalbeTor.LantaraSetup.instance.ShowBanner();
    }

    public override void OnExit()
    {
        // Hides the panel and stops its clicks without deactivating it, so its coroutines and
        // tweens keep running.
        canvasGroup.alpha = 0f;
        canvasGroup.blocksRaycasts = false;
        // Stops only a coroutine named "ShowDebug"; a running LvUpProcess goes on to the end and
        // enables its level button again.
        StopCoroutine("ShowDebug");

        CalbeTor.LantaraSetup.instance.HiddenBanner();
    }

    public override void OnPause(bool transparent = true)
    {
        // An opaque panel on top hides this one, while a transparent one leaves it visible. In
        // both cases it stops taking clicks.
        if (!transparent)
        {
            canvasGroup.alpha = 0f;
        }
        canvasGroup.blocksRaycasts = false;
    }

    public override void OnResume(bool transparent = false)
    {
        // Alpha comes back only for a transparent resume. CheckLevel runs again so the star count
        // and rows show any changes made while paused.
        if (transparent)
        {
            canvasGroup.alpha = 1f;
        }
        canvasGroup.blocksRaycasts = true;
        CheckLevel();
    }

    #region 页面刷新
    public void CheckLevel()
    {
        // Redraws the star counter, the crazy row, then mode rows 0–4 in turn.
        starText.text = "×" + GameManager.Instance.starCount.ToString();
        CheckPowerUpLv();
        for (int i = 0; i < 5; i++)
        {
            CheckPowerEnergyLv(i);
        }
    }
    private void CheckPowerEnergyLv(int mode)
    {
        // The same index selects the saved experience key and is cast to GameMode for the level,
        // so mode must be 0–4.
        int energyNum = PlayerPrefs.GetInt(RecordData.ModeExps[mode]);  //当前所展示的能量值
        int lv = GameManager.Instance.GetModeLevel((GameMode)mode); //当前能量等级
        lvUpBtns[mode].Find("Lv_text").GetComponent<Text>().text = "Lv." + lv;

        // For example, 30 experience against a target of 120 fills a quarter of the bar and shows
        // "25%". The int cast truncates, so 0.999 shows 99%.
        float barFill = (float)energyNum / (float)(Tools.GetLevelTarget(lv));
        Image bar = lvUpBtns[mode].Find("energybar/bg_bai/bg").GetComponent<Image>();
        bar.fillAmount = barFill;
        Text barNum = bar.GetComponentInChildren<Text>();
        barNum.text = (int)(barFill * 100) + "%";

        //升级按钮
        float starRequired = Tools.GetLevelScore(lv, energyNum);
        // Costs of 1000 or more are shown in thousands with one decimal and a smaller font. For
        // example, 2500 becomes "2.5K".
        if (starRequired >= 1000)
        {
            starRequired = starRequired / 1000;
            Text btnContent = lvUpBtns[mode].Find("Lv right/levelButton/Text").GetComponent<Text>();
            btnContent.fontSize = 18;
            lvUpBtns[mode].Find("Lv right/levelButton/Text").GetComponent<Text>().text = String.Format("{0:N1}", starRequired) + "K";
        }
        else
        {
            lvUpBtns[mode].Find("Lv right/levelButton/Text").GetComponent<Text>().text = starRequired.ToString();
        }

        // Current effect is 3 percent per level above 1: level 1 shows +0% and level 5 shows +12%.
        lvUpBtns[mode].Find("crazy/num_Ch").GetComponent<Text>().text = "疯狂状态持续时间+" + 3 * (lv - 1) + "%";
        lvUpBtns[mode].Find("crazy/num_En").GetComponent<Text>().text = "The crazy state quration +" + 3 * (lv - 1) + "%";
        // Below level 50 the right side previews the next level. For example, level 5 previews
        // Lv.6 and +15%.
        if (lv < 50)
        {
            Text lvtext = lvUpBtns[mode].Find("Lv right/Lv_text").GetComponent<Text>();
            lvtext.text = "Lv." + (lv + 1);
            Text uptext = lvUpBtns[mode].Find("Lv right/up_text").GetComponent<Text>();
            uptext.gameObject.SetActive(true);
            if (GameFacade.Instance.isChineseLanguge == 1)
            {
                uptext.fontSize = 14;
                uptext.text = "持续时间+" + 3 * (lv) + "%";
            }
            else
            {
                uptext.fontSize = 10;
                uptext.text = "After upgrade +" + 3 * (lv) + "%";
            }

        }
        else
        {
            //已经到顶级，显示当前等级，不显示升级效果和升级按钮
            lvUpBtns[mode].Find("Lv right/up_text").GetComponent<Text>().text = SettingText.Instance.levelMax;   //已经到顶级
            // At level 50 or above, the next-level label and the upgrade button are hidden,
            // leaving only the max-level text.
            lvUpBtns[mode].Find("Lv right/Lv_text").gameObject.SetActive(false);
            lvUpBtns[mode].Find("Lv right/levelButton").gameObject.SetActive(false);
        }

    }
    private void CheckPowerUpLv()
    {
        //策划最新 crazy模式随着等级的提升持续时间不会增加，但是进球造成的能量提升会增加
        //状态栏处理
        int crazyLv = PlayerPrefs.GetInt(RecordData.ImproveLv);   //当前疯狂等级
        int crazy_energy = PlayerPrefs.GetInt(RecordData.ImproveExp);     //当前疯狂能量
        lvUpBtns[5].Find("Lv_text").GetComponent<Text>().text = "Lv" + crazyLv;
        //获取进度
        float barFill = (float)crazy_energy / (float)RecordData.LevelExp[crazyLv - 1];
        Image bar = lvUpBtns[5].Find("energybar/bg_bai/bg").GetComponent<Image>();
        bar.fillAmount = barFill;
        Text barNum = bar.GetComponentInChildren<Text>();
        barNum.text = (int)(barFill * 100) + "%";


        //介绍栏处理
        //底部文本
        //1.上一等级的效果
        float testMax = 17;
        float preLVScale = 0;
        if (crazyLv > 1)
        {
            // Per-goal energy bonus is 100 / (17 - level), and level 1 has none. For example,
            // level 2 gives 100 / 15 ≈ 6.7% and level 9 gives 12.5%.
            preLVScale = 1f / (testMax - crazyLv) * 100;
        }
        lvUpBtns[5].Find("crazy/num_Ch").GetComponent<Text>().text = "每次进球能量提升+" + string.Format("{0:N1}", preLVScale) + "%";
        lvUpBtns[5].Find("crazy/num_En").GetComponent<Text>().text = "Each goal，the energy + " + string.Format("{0:N1}", preLVScale) + "%";

        //2.下一等级的效果
        if (crazyLv < 10)
        {
            // Level 10 is the top for the crazy row. The preview applies the same formula to
            // crazyLv + 1, so level 2 previews 100 / 14 ≈ 7.1%.
            float nextLVScale = 1f / (testMax - (crazyLv + 1)) * 100;
            lvUpBtns[5].Find("Lv right").gameObject.SetActive(true);
            lvUpBtns[5].Find("Lv right/Lv_text").GetComponent<Text>().text = "Lv" + (crazyLv + 1);
            lvUpBtns[5].Find("Lv right/up_text_CN").GetComponent<Text>().text = "能量提升+" + string.Format("{0:N1}", nextLVScale) + "%";
            lvUpBtns[5].Find("Lv right/up_text_EN").GetComponent<Text>().text = "After upgrade + " + string.Format("{0:N1}", nextLVScale) + "%";
        }
        else
        {
            //已经到顶级，显示当前等级，不显示升级效果
            lvUpBtns[5].Find("Lv right/Lv_text").gameObject.SetActive(false);
            lvUpBtns[5].Find("Lv right/levelButton").gameObject.SetActive(false);
            lvUpBtns[5].Find("Lv right/up_text_CN").GetComponent<Text>().text = SettingText.Instance.levelMax;
            lvUpBtns[5].Find("Lv right/up_text_EN").GetComponent<Text>().text = SettingText.Instance.levelMax;
        }
        // Cost comes from GetTimedScore instead of GetLevelScore, but it is formatted the same way
        // as on the mode rows.
        float starRequired = Tools.GetTimedScore(crazyLv, crazy_energy);
        //按钮状态 - 新获得值
        if (starRequired >= 1000)
        {
            starRequired = starRequired / 1000;
            Text buyBtnText = lvUpBtns[5].Find("Lv right/levelButton/Text").GetComponent<Text>();
            buyBtnText.fontSize = 18;
            lvUpBtns[5].Find("Lv right/levelButton/Text").GetComponent<Text>().text = String.Format("{0:N1}", starRequired) + "K";
        }
        else
        {
            lvUpBtns[5].Find("Lv right/levelButton/Text").GetComponent<Text>().text = starRequired.ToString();
        }
    }
    #endregion


    #region 点击相关
    public void OnBackBtnClick()
    {
        //【点击音效】
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        // Plays the click sound first, then asks PanelManager to pop with GameStart as the
        // argument.
        PanelManager.Instance.PopPanel(UIPanelType.GameStart);
    }

    public void OnUpClick()
    {
        //【点击音效】
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        // pageCount runs from -1 to 1, allowing at most two 160-unit scrolls up from the start
        // position; OnEnter resets it with the rows.
        if (pageCount >= 1)
        {
            return;
        }
        pageCount++;
        foreach (var item in lvUpBtns)
        {
            float tmpY = item.localPosition.y + 160;
            item.DOLocalMoveY(tmpY, 0.2f);
        }
    }

    public void OnDownClick()
    {
        //【点击音效】
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        // Stops at -1 so the rows never scroll below the layout OnEnter set.
        if (pageCount <= -1)
        {
            return;
        }
        pageCount--;
        foreach (var item in lvUpBtns)
        {
            float tmpY = item.localPosition.y - 160;
            item.DOLocalMoveY(tmpY, 0.2f);
        }
    }
    public void OnLVUpBtnClick(int model)
    { //升级某项基础能力
        int lv = GameManager.Instance.GetModeLevel((GameMode)model);  //获取该项升级次数=下一次升级后应该达到的等级
        int energy = PlayerPrefs.GetInt(RecordData.ModeExps[model]);
        // Cost of the next level is derived from the current level and the experience saved for
        // it.
        int energyNeed = Tools.GetLevelScore(lv, energy);
        // With too few stars nothing is spent or saved. The huawei channel gets a short pop-up
        // text instead of the StarNotEnough panel.
        if (energyNeed > GameManager.Instance.starCount)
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

        // Stars are deducted and the new level saved before the bar animation starts, so the
        // purchase does not wait on the animation finishing.
        GameManager.Instance.starCount -= energyNeed;

        GameManager.Instance.SetModeLevel((GameMode)model, lv + 1);  //更新该项的基础能力值
        PlayerPrefs.SetInt(RecordData.ModeExps[model], 0);       //无需档次提升的，此处置空
        Transform progress = lvUpBtns[model].Find("energybar");
        // The button stays disabled until LvUpProcess ends, so the row cannot start a second
        // animation on the same bar.
        lvUpBtns[model].Find("Lv right/levelButton").GetComponent<UnityEngine.UI.Button>().interactable = false;
        // Started by name with the row's energybar as its argument. The row's labels keep their
        // old values until the coroutine refreshes them, while the star counter updates just
        // below.
        StartCoroutine("LvUpProcess", progress);



        starText.text = "×" + GameManager.Instance.starCount.ToString();

    }

    public void ImproveCrazyClick()
    {
        int lv = PlayerPrefs.GetInt(RecordData.ImproveLv);                //获取该项升级次数
        int craze_Energy = PlayerPrefs.GetInt(RecordData.ImproveExp);   //获取该项档内总值
        // Crazy cost comes from GetTimedScore on the level and experience read straight from
        // PlayerPrefs.
        int energyNeed = Tools.GetTimedScore(lv, craze_Energy);

        Debug.Log("LV:" + lv + "    exp:" + craze_Energy + "     expReq:" + energyNeed);

        if (energyNeed > GameManager.Instance.starCount)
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

        GameManager.Instance.starCount -= energyNeed;

        // The crazy level and experience are stored directly in PlayerPrefs, unlike the mode
        // levels, which go through GameManager.
        PlayerPrefs.SetInt(RecordData.ImproveLv, lv + 1);  //更新该项的基础能力值
        PlayerPrefs.SetInt(RecordData.ImproveExp, 0);
        Transform progress = lvUpBtns[5].Find("energybar");
        lvUpBtns[5].Find("Lv right/levelButton").GetComponent<UnityEngine.UI.Button>().interactable = false;
        StartCoroutine("LvUpProcess", progress);

        starText.text = "×" + GameManager.Instance.starCount.ToString();
    }

    private IEnumerator LvUpProcess(Transform progressBar)
    {
        Image bar = progressBar.Find("bg_bai/bg").GetComponent<Image>();
        Text barNum = bar.GetComponentInChildren<Text>();
        Button lvUpBtn = progressBar.parent.Find("Lv right/levelButton").GetComponent<UnityEngine.UI.Button>();
        // Finds the row that owns the bar, so the same coroutine serves mode rows 0–4 and the
        // crazy row 5.
        int index = lvUpBtns.IndexOf(progressBar.parent);
        // Fills at one unit per second of scaled time, so a bar at 0.4 takes about 0.6 s. Yielding
        // the float just waits one frame.
        while (bar.fillAmount < 1)
        {
            bar.fillAmount += Time.deltaTime;
            barNum.text = (int)(bar.fillAmount * 100) + "%";
            yield return bar.fillAmount;
        }
        // Empties the bar to match the experience reset to zero by the click handler.
        bar.fillAmount = 0;
        barNum.text = "0%";
        lvUpBtn.interactable = true;

        // Redraws only the upgraded row, which now shows the new level, cost and effect.
        if (index < 5)
        {
            CheckPowerEnergyLv(index);
        }
        else
        {
            CheckPowerUpLv();
        }
    }

    /// <summary>
    /// Plays the click sound, then opens the purchase panel above this one.
    /// </summary>
    public void OnBuyClick()
    {
        //【点击音效】
        VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Button);

        PanelManager.Instance.EnterPanel(UIPanelType.Buy, false);  //将购买界面加载在该界面之上。10-26 增加过渡参数，true，购买时该界面展示，false，购买时将该界面隐藏
    }
    #endregion
}

/*
 * Shows one game mode's current and next level, with the crazy-state duration bonus for each, and
 * lets the player spend saved FlashNum points to upgrade that mode. RefreshUI reads every value
 * from GameModeProgress; it runs at Start and is passed to the progress bar again as a callback
 * after an upgrade. OnUpgradeClicked deducts the cost from PlayerPrefs and PlayerData, adds twice
 * the cost as upgrade score, then starts the bar. modelv, set by RefreshUI, is the level later
 * used to price the upgrade.
 */
using UnityEngine;
using UnityEngine.UI;
using OneUI;

/// <summary>
/// 玩法升级
/// </summary>
public class ModeUpgrade : MonoBehaviour
{
    /// <summary>
    /// 升级前等级
    /// </summary>
    public Text currentLevel;
    public Text currentStrengthTxt;
    public Text nextLevel;
    public Text nextStrengthTxt;
    public Text upgradeFlash;

    //升级类型
    public GameMode mode;
    //满级保护区域，左图标
    public GameObject lvRight;
    //满级保护区域
    public GameObject fullLevel;

    public GameObject nextFull;

    //进度条部分
    public UpgradeProgress progress;

    //当前等级
    int modelv;


    private string levelChar()
    {
        return "Lv.";
    }

    /// <summary>
    /// 升级所需的剩余分数
    /// </summary>
    /// <returns></returns>
    private int diff()
    {
        int requiredScore = GameModeProgress.instance.GetRequiredScore(mode);
        int upgradeScore = GameModeProgress.instance.GetUpgradeScore(mode);
        return (requiredScore - upgradeScore);
    }

    string AddIntensifyStr(GameMode gm){
        // Returns extra text only on test builds: the required score, then 5 plus 0.15 per level
        // above the first with two decimals; at level 3 that is 5 + 2 × 5 × 0.03 = 5.30, giving
        // "v" + score + "v5.30".
        if(PlayerData.instance.IsTestBuild){
            int modelLv = GameModeProgress.instance.GetLevel(gm);
            float add = (modelLv - 1) * 5 * .03f;
            string per = "v" + ( 5 + add).ToString("f2");

            return "v" + GameModeProgress.instance.GetRequiredScore(gm) + per;
        }
        return string.Empty;
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public void RefreshUI()
    {
        string s = "P0";
        string str = string.Empty;
        string nextStr = string.Empty;
        // add is the number of levels taken off for the current bonus: 1 normally, or 0 once the
        // mode is fully upgraded, so the current and next bonus then show the same value.
        int add = 1;
        if (GameModeProgress.instance.IsFullyUpgraded(mode))
        {
            add = 0;
            lvRight.SetActive(false);
            fullLevel.SetActive(true);
        }

        // Every case does the same work with a different level field; the bonus is 3% per level in
        // P0 percent format, so at level 4 and not yet full the current text is +9% (3 × 0.03) and
        // the next is +12% (4 × 0.03), laid out by the current culture.
        switch (mode)
        {
            case GameMode.TimeMode:
                modelv = GameModeProgress.instance.timeModeLevel;
                currentLevel.text = levelChar() + modelv + AddIntensifyStr(GameMode.TimeMode);
                nextLevel.text = levelChar() + (GameModeProgress.instance.timeModeLevel + 1).ToString();
                str = "+" + ((GameModeProgress.instance.timeModeLevel - add) * .03).ToString(s);
                nextStr = "+" + (GameModeProgress.instance.timeModeLevel * .03).ToString(s);
                break;
            case GameMode.MultiMode:
                modelv = GameModeProgress.instance.multiModeLevel;
                currentLevel.text = levelChar() + modelv + AddIntensifyStr(GameMode.MultiMode);
                nextLevel.text = levelChar() + (GameModeProgress.instance.multiModeLevel + 1).ToString();
                str = "+" + ((GameModeProgress.instance.multiModeLevel - add) * .03).ToString(s);
                nextStr = "+" + (GameModeProgress.instance.multiModeLevel * .03).ToString(s);
                Debug.LogFormat("--multi mode level {0}",modelv);
                break;
            case GameMode.CountMode:
                modelv = GameModeProgress.instance.countModeLevel;
                currentLevel.text = levelChar() + modelv + AddIntensifyStr(GameMode.CountMode);
                nextLevel.text = levelChar() + (GameModeProgress.instance.countModeLevel + 1).ToString();
                str = "+" + ((GameModeProgress.instance.countModeLevel - add) * .03).ToString(s);
                nextStr = "+" + (GameModeProgress.instance.countModeLevel * .03).ToString(s);
                break;
            case GameMode.EndlessMode:
                modelv = GameModeProgress.instance.endlessModeLevel;
                currentLevel.text = levelChar() + modelv + AddIntensifyStr(GameMode.EndlessMode);
                nextLevel.text = levelChar() + (GameModeProgress.instance.endlessModeLevel + 1).ToString();
                str = "+" + ((GameModeProgress.instance.endlessModeLevel - add) * .03).ToString(s);
                nextStr = "+" + (GameModeProgress.instance.endlessModeLevel * .03).ToString(s);
                break;
            case GameMode.BounceMode:
                modelv = GameModeProgress.instance.bounceModeLevel;
                currentLevel.text = levelChar() + modelv + AddIntensifyStr(GameMode.BounceMode);
                nextLevel.text = levelChar() + (GameModeProgress.instance.bounceModeLevel + 1).ToString();
                str = "+" + ((GameModeProgress.instance.bounceModeLevel - add) * .03).ToString(s);
                nextStr = "+" + (GameModeProgress.instance.bounceModeLevel * .03).ToString(s);
                break;
        }

        // English text unless the device language is Chinese.
        if (CalbeTor.Common.instance.isChineseLanguge() == 0)
        {
            //语言
            currentStrengthTxt.text = "The crazy state quration " + str;
            nextStrengthTxt.text = "After Upgrade " + nextStr;
        }
        else
        {
            //中文
            currentStrengthTxt.text = "疯狂状态持续时间" + str;
            nextStrengthTxt.text = "升级后" + nextStr;
        }

        // At level 50 but not yet flagged full, the next-level label stays at 50 and nextFull is
        // shown instead of a level 51.
        if (!GameModeProgress.instance.IsFullyUpgraded(mode) && modelv == GameModeProgress.MaxUpgradeLevel)
        {
            //将要达到满级的下一级
            nextLevel.text = levelChar() + (GameModeProgress.MaxUpgradeLevel + "");
            nextFull.SetActive(true);
        }

        // Shows the points still needed to upgrade from the level just read.
        upgradeFlash.text = GameModeProgress.instance.GetRemainingUpgradeScore(mode, modelv) + "";
    }

    private void Start()
    {
        RefreshUI();
    }

    /// <summary>
    /// 升级点击
    /// </summary>
    public void OnUpgradeClicked()
    {
        // The balance is read from PlayerPrefs, 0 if it was never saved, and the price is computed
        // before the full-level check using modelv from the last RefreshUI.
        int flash = PlayerPrefs.GetInt("FlashNum");
        int needFlash = GameModeProgress.instance.GetRemainingUpgradeScore(mode, modelv);
        //满级则（按理不能点）退出
        if (GameModeProgress.instance.IsFullyUpgraded(mode)){
             return;
        }

        // Example: with 100 points and a price of 30, 70 is saved to both PlayerPrefs and
        // PlayerData and 60 upgrade score is added.
        if (flash >= needFlash)
        {
            flash = flash - needFlash;
            PlayerPrefs.SetInt("FlashNum", flash);
            PlayerData.instance.SetFlashNum(flash);
            int add = needFlash * 2;
            GameModeProgress.instance.AddUpgradeScore(mode, add);
            // RefreshUI is handed to the bar as its callback, so the labels are refreshed by the
            // bar and not directly here.
            progress.UpgradeImmediately = true;
            progress.StartUpgrade(add, RefreshUI);
            UpgradeUIController.instance.RefreshStarCount();
        }
        else
        {
            //闪光灯数量不够
            UpgradeUIController.instance.ShowNotEnoughPopUp();
        }
    }
}

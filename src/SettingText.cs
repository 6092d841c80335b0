/*
 * Supplies the text for settings, tutorial, result and mode screens through a lazily created
 * singleton. Fields start as English, and Localize overwrites every one of them with Chinese when
 * the language check returns 1, leaving them unchanged otherwise.
 */
using UnityEngine;

public class SettingText : LocalizedText
{
    private static SettingText instance;

    /// <summary>
    /// Created with new on first access and cached, so every caller shares one object and the
    /// strings it was localized with.
    /// </summary>
    public static SettingText Instance
    {
        get
        {
            if (null == instance)
            {
                instance = new SettingText();
            }
            return instance;
        }
    }

    public string setting = "Setting";
    public string completed = "Completed";
    public string next = "Next";
    public string retry = "Retry";
    public string ok = "OK";
    public string comment = "Comment";
    public string noThanks = "No,Thank";
    public string secondChance = "Second chance";
    public string hints = "Hints";
    public string skip = "Skip";
    public string select = "Select";
    public string last = "Last";
    public string levelMax = "Level max";
    public string[] tutorialTips = { "SWIPE THE BALL", "Try again !" };
    public string restart = "Restart";
    public string resume = "Resume";
    public string restartConfirm = "Whether to restart?";
    public string starInadequate = "Star inadequate";
    public string enteringCrazy = "Entering Crazy";
    public string bestScore = "BEST SCORE";
    /// <summary>
    /// Order matches RecordData.ModeLevels, so one index by mode names both the mode and its level
    /// key.
    /// </summary>
    public string[] modeNames = new string[] { "Endless Mode", "Time Mode", "Mulit-Board Mode", "Count Mode" ,"Bounce Mode"};
    public override void Localize()
    {
        // Only a result of exactly 1 switches language; any other value keeps English, and nothing
        // here restores English once replaced.
        int isChinese = CalbeTor.Common.instance.isChineseLanguge();
        if (isChinese == 1)
        {
            SetChinese();
        }

    }
    private void SetChinese()
    {
        setting = "设置";
        completed = "恭喜通关";
        next = "下一关";
        retry = "重玩此关";
        ok = "确定";
        comment = "立即评论";
        noThanks = "不,谢谢了";
        secondChance = "第二次机会";
        hints = "提示";
        skip = "略过";
        select = "选择";
        last = "上次";
        levelMax = "当前已达到满级";
        tutorialTips=new string[] { "滑动篮球", "再进一个吧!" };
        restart = "重新开始";
        resume = "继续游戏";
        restartConfirm = "是否重新开始本局游戏?";
        // The Chinese text runs to two lines, split by the line break.
        starInadequate = "金币不足。\n观看视频可以获取金币!";
        bestScore = "最高分";
        // Replacement arrays keep the same lengths, two tips and five mode names, so indexes into
        // them stay valid.
        modeNames = new string[] { "无尽模式","时间模式","多框模式","百球模式","打板模式",};
        enteringCrazy = "整局疯狂状态";
    }
}

/*
 * Holds app-wide constants for sharing, store items, leaderboards and ad versions, plus the rule
 * for when a foreground interstitial may appear. A lazily created singleton registers
 * EnableShowInter with ApplicationMonitor during startup, and ApplicationMonitor calls it on each
 * return to the foreground. ConfigItem is a serializable key-value pair.
 */
using UnityEngine;
using System;

namespace CalbeTor
{
[System.Serializable]
public class ConfigItem {
	public string conKey;
	public string conValue;
}

//存放和送审内容相关的一些配置项
public class Configuration {
    //分享文本
    public const string SHARE_DESCRIPTION_CN = "《极速篮球》—简单有趣的数字游戏，看看您最大能合成多少？";
    public const string SHARE_DESCRIPTION_EN = "Speed Basketball”——Simple and fun number game. How high can you reach？ ";

    public const string APP_NAME = "speedbasketball";
	public const string CHANNEL = "lantara";
	public const int AD_BANNER_VERSION = 1;
	public const int AD_INTER_VERSION = 1;
	public const int AD_VIDEO_VERSION = 1;
    public const string BUNDLE_ID = "com.mivevan.jslq";
    public const string APP_ID = "";
    /// <summary>
    /// Static and writable, unlike the constants around it, so it can be changed at runtime.
    /// </summary>
    public static float InterShowPeriod = 60.0f;

    public const string IAP_REMOVE_ADS = "com.zenbetix.speedbasketball.removead";

    public static float[] CrazyTimeScoreRate = {1.0f,1.0f,1.0f,1.0f,1.0f,1.0f};
    public static float CrazyAdWaitTimes = 3.0f;

    /// <summary>
    /// Four consumable product IDs; the non-consumable list below is empty.
    /// </summary>
    public static readonly string[] IAP_ITEM_CONSUMABLE = { "speedbasketball_buy_stars_1", "speedbasketball_buy_stars_2", "speedbasketball_buy_stars_3", "speedbasketball_buy_stars_4" };
    public static readonly string[] IAP_ITEM_NONCONSUMABLE = {  };

		//游戏领取徽章时用，补充到一个常量中
    public static readonly string[] LEADERBOARD_ID = {"YOUR_LEADERBOARD_ID_1","YOUR_LEADERBOARD_ID_2","YOUR_LEADERBOARD_ID_3","YOUR_LEADERBOARD_ID_4","YOUR_LEADERBOARD_ID_5","YOUR_LEADERBOARD_ID_6"};

	private static Configuration _instance;

	private Configuration()
	{
	}

    /// <summary>
    /// Returns false in the Start, End and Setting scenes (exact, case-sensitive names) and while
    /// an active object named Watch_panel exists; everywhere else it allows the interstitial.
    /// </summary>
    public bool EnableShowInter()
    {
        string[] tagScenes = new string[]{"Start","End","Setting"};
        for (int i = 0; i < tagScenes.Length; ++i)
        {
            if(tagScenes[i].Equals(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name))
            {
                return false;
            }
        }
        //复活方案正在进行时，退出到桌面再回来时直接跳scene，会导致复活广告播放时调用到插屏
        GameObject revivePanel = GameObject.Find("Watch_panel");
        if(revivePanel != null && revivePanel.activeInHierarchy == true) {
            Debug.Log("--relive panel,not show fg inter");
            return false;
        }
        return true;
    }

    public void Init()
    {
        // ApplicationMonitor.instance must already be set. ApplicationMonitor.Awake assigns it
        // before calling this, and calling Init first from anywhere else would throw on null.
        ApplicationMonitor.instance.SetForegroundInter(this.EnableShowInter);
    }

    public void PlayButtonClicked()
    {
        
    }

	public static Configuration instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = new Configuration();
			}
			return _instance;
		}
	}
}
}

/*
 * Decides whether and when banner, interstitial and rewarded-video ads appear. It remembers across
 * launches whether ads were bought away, and keeps per-network weight tables that server data can
 * overwrite. A lazily created singleton reads the saved ad-removed flag from PlayerPrefs once, and
 * most show calls return early while that flag is set. Every actual load, readiness check and show
 * is handed to LantaraSetup, which calls into the Android activity. The interstitial and video
 * gates draw a random number against R_inter or R_video, and after a hit they zero both that
 * weight and its counter.
 */
using System.Collections;
using CalbeTor;
using UnityEngine;
using System;
using System.Collections.Generic;

namespace CalbeTor
{
public class AdsManager
{
	#region 配置区域
	
	/// <summary>
	/// Live copy of the AD_REMOVED PlayerPrefs value, set by the constructor and by SaveAdRemove.
	/// The banner and interstitial paths check it; the video path does not.
	/// </summary>
	public bool ad_removed;
	public const String AD_REMOVED = "AdRemoved";
	public const String AD_DIST_SAVE = "AdDistSave";
	#endregion
	#region Init
	
	/// <summary>
	/// Network names by slot. Each banner_dist_* and inter_dist_* array is indexed in parallel with
	/// this list, so reordering it moves every weight to a different network.
	/// </summary>
	public string[] AD_NAME = {"gdt", "admob", "chartboost", "applovin", "ironsrc", "vungle", "unity", "facebook"};
	//分布
	private int[] banner_dist_cn = {30, 30, 0, 30, 0, 0, 0, 0};
	private int[] banner_dist_en = {0, 30, 0, 30, 0, 0, 0, 0};
	/// <summary>
	/// SetBannerValue and SetInterValue overwrite the android tables in place, so the built-in
	/// numbers survive only for networks the server data does not name.
	/// </summary>
	private int[] banner_dist_android = {0, 30, 0, 30, 0, 0, 0, 30};
	
	private int[] inter_dist_cn = {30, 30, 30, 30, 30, 30, 30, 30};
	private int[] inter_dist_en = {0, 30, 30, 30, 30, 30, 30, 30};
	private int[] inter_dist_android = {0, 30, 30, 30, 30, 0,30,30};
	
	#region 视频
	public int videoAdsCnt = 0;
	/// <summary>
	/// Threshold for IsVideoADEnable against a draw of 0..9999; even at 0 a draw of exactly 0
	/// passes.
	/// </summary>
	public int R_video = 0;
	public const int VIDEO_AD_STEP = 34;
	#endregion
	#region 插屏
	public int interAdsCnt = 0;
	/// <summary>
	/// Compared by IsInterADEnable against an integer draw in 0..9999, so a value of 500 gives 501
	/// chances in 10000, about 5 percent.
	/// </summary>
	public float R_inter = 0;
	/// <summary>
	/// Holds the latest draw and threshold as c-draw:threshold.
	/// </summary>
	public String interLog;
	public const int INTER_AD_STEP = 10;
	public const int INTER_AD_BOUNDARY_SCORE = 20;
	#endregion
	#endregion
		
	#region banner
	/// <summary>
	/// Seconds BannerActiveCheck waits after StartBannerTime. ApplicationMonitor also scales it for
	/// its timers: more than 10 s for the first check and 180 to 359 s between refresh points.
	/// </summary>
	public const int WAIT_BANNER_TIME = 5;

	private System.DateTime bannerStartTime;
	public bool bannerActive { get; private set; }

	public void StartBannerTime()
	{
		bannerStartTime = System.DateTime.Now;
	}

	/// <summary>
	/// Shows the banner at most once: after more than WAIT_BANNER_TIME seconds, bannerActive
	/// latches true and later calls do nothing. If StartBannerTime was never called,
	/// bannerStartTime is DateTime's default, so the elapsed time is huge and the banner shows on
	/// the first call.
	/// </summary>
	public void BannerActiveCheck(BannerAlign by)
	{
		if(ad_removed)
		{
			return;
		}
		if(!bannerActive)
		{
			//5秒后展示
			if(System.DateTime.Now.Subtract(bannerStartTime).TotalSeconds > WAIT_BANNER_TIME)
			{
				bannerActive = true;
				ShowADBanner(by);
			}
		}
	}

	private bool bannerReady = false;
	#endregion

	#region ad on other platform
	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so rand is 0..9999. With R_inter
	/// 2000, a draw of 1500 passes and resets R_inter and interAdsCnt to 0. After that, the next
	/// check passes only on a draw of 0 until the weight is raised again.
	/// </summary>
	public bool IsInterADEnable()
	{
		int rand = UnityEngine.Random.Range(0, 10000);
		interLog = "c-" + rand + ":" + R_inter;
		if(rand <= R_inter)
		{
			Debug.LogFormat("show inter rand {0},R_inter {1}", rand, R_inter);
			ResetInterADCnt();
			return true;
		}
		Debug.LogFormat("not show inter rand {0},R_inter {1}", rand, R_inter);
		return false;
			
	}

	private void ResetInterADCnt()//R随机值用完后重新计算
	{
		R_inter = 0;
		interAdsCnt = 0;
	}

	/// <summary>
	/// Same gate as IsInterADEnable but against R_video, and it leaves interLog untouched.
	/// </summary>
	public bool IsVideoADEnable()
	{
		int rand = UnityEngine.Random.Range(0, 10000);
		if(rand <= R_video)
		{
			Debug.LogFormat("show video rand {0},R_inter {1}", rand, R_video);
			ResetVideoADCnt();
			return true;
		}
		Debug.LogFormat("not show video rand {0},R_inter {1}", rand, R_video);
		return false;
	}

	private void ResetVideoADCnt()//R随机值用完后重新计算
	{
		R_video = 0;
		videoAdsCnt = 0;
	}
	#endregion
	#region 私有变量
	
	#endregion

	#region 外部调用接口

	/// <summary>
	/// Returns before any native call when ads are removed. Otherwise it hands off to
	/// LantaraSetup.ShowBanner, which chooses between first show and re-show.
	/// </summary>
	public void ShowADBanner(BannerAlign by)
	{
		if(ad_removed)
		{
			Debug.Log("--ad removed, no banner show");
			return;
		}
		Debug.Log("--ad not removed ,banner show");
		int align = 0;
		if(by == BannerAlign.BOTTOM_0)
		{
			align = 0;
		}
		else if(by == BannerAlign.BOTTOM_Y_15)
		{
			align = -15;
		}

		if(AdBridge.instance.isIphoneXDevice())
		{
			align = -22;
		}
		LantaraSetup.instance.ShowBanner();
	}

	public void RequestBanner()
	{
		
	}

	/// <summary>
	/// Clears bannerReady before asking the Android side to hide the banner; unlike the show path,
	/// this runs even when ads are removed.
	/// </summary>
	public void HiddenBanner()
	{
		bannerReady = false;
		LantaraSetup.instance.HiddenBanner();
	}

	/// <summary>
	/// Shows only an interstitial the native side reports as already loaded. When none is ready the
	/// call does nothing, and loading is left to PreLoadInter.
	/// </summary>
	public void ShowADInter()
	{
		if(ad_removed)
		{
			return;
		}
		if(LantaraSetup.instance.IsInterReady() )
		{
			LantaraSetup.instance.ShowInter();
		}
	}

	//插屏的条件保存
	private string inter_ready_log;
	private string inter_gen_log;

	public void RemoveADBanner()
	{
		if(ad_removed)
		{
			return;
		}
	}

	public string InterLog()
	{
		return inter_ready_log + ":" + inter_gen_log;
	}

	public bool IsInterReady()
	{
		return  LantaraSetup.instance.IsInterReady() ;
	}

	/// <summary>
	/// Skips the native preload when an interstitial is already loaded, so repeated calls make no
	/// extra preload request.
	/// </summary>
	public void PreLoadInter()
	{
		if(!LantaraSetup.instance.IsInterReady())
		{
			LantaraSetup.instance.PreloadInter();
		}else
		{
			Debug.Log("--duad inter ready,no need preload");
		}
	}

	public bool IsVideoReady()
	{
		return LantaraSetup.instance.IsVideoReady();
	}

	public void PreLoadVideo()
	{
		LantaraSetup.instance.PreloadVideo();
	}

	/// <summary>
	/// No ad_removed check here, so rewarded videos still play after ads are bought away. The
	/// result comes back through AndroidPluginCallback.
	/// </summary>
	public void ShowADVideo()
	{
		LantaraSetup.instance.ShowVideo();
	}

	#endregion
	#region ad_factory
	private static AdsManager adsInstance;
	public static bool bannerAutoShow = true;
	private AdType currBanner;
	private AdType currInter;

	/// <summary>
	/// Reads the purchase flag once per process. A missing key is written as 0 so later reads find
	/// it, and any positive value means ads were removed.
	/// </summary>
	private AdsManager()
	{
		bannerActive = false;
		if(!PlayerPrefs.HasKey(AD_REMOVED))
		{
			PlayerPrefs.SetInt(AD_REMOVED, 0);
			this.ad_removed = false;
		}else
		{
			this.ad_removed = (PlayerPrefs.GetInt(AD_REMOVED) > 0)?true:false;
		}
		
		if(ad_removed)
		{
			return;
		}
		

		//分布表从云端获取，初始化时用内置分布表
	}


	/// <summary>
	/// Builds the singleton on first use and also touches Common.instance so that singleton exists
	/// too.
	/// </summary>
	public static AdsManager instance
	{
		get
		{
			if(adsInstance == null)
			{
				adsInstance = new AdsManager();
				Common cm = Common.instance;
			}
			return adsInstance;
		}
	}
	#endregion
		private readonly Dictionary<string, bool> _adUnitToLoadedMapping = new Dictionary<string, bool>();
		private readonly Dictionary<string, bool> _adUnitToShownMapping = new Dictionary<string, bool>();

	public void InitAd()
	{
		
	}

	/// <summary>
	/// Dictionary.Add throws on a duplicate key, so each ad unit can be registered only once.
	/// </summary>
	private void AddAdUnitsToStateMaps(IEnumerable<string> adUnits)
	{
		foreach (var adUnit in adUnits)
		{
			_adUnitToLoadedMapping.Add(adUnit, false);
			_adUnitToShownMapping.Add(adUnit, false);
		}
	}

	/// <summary>
	/// Reads only the first AdItem: its Group, Channel and Version are logged, banner and inter
	/// entries overwrite the android weight tables, and video entries go to VideoAD. An empty array
	/// throws on adData[0].
	/// </summary>
	public void SetAdValue(AdItem[] adData)
	{
		Debug.LogFormat("{0},{1},{2}", adData [0].Group, adData [0].Channel, adData [0].Version);
		
		for (int i = 0; i < adData[0].banners.Count;i++)
		{
			SetBannerValue(Platform.IOS, adData[0].banners[i].Label, adData[0].banners[i].MinVersion);
		}
		PrintBannerValue();
			
		for (int i = 0; i < adData[0].inters.Count;i++)
		{
			SetInterValue(Platform.IOS, adData[0].inters [i].Label, adData[0].inters [i].MinVersion);
		}
		PrintInterValue();

		for (int i = 0; i < adData[0].videos.Count;i++)
		{
			VideoAD.instance.SetVideoValue(adData[0].videos [i].Label, adData[0].videos [i].MinVersion);
		}
		VideoAD.instance.PrintVideoValue();
	}

	/// <summary>
	/// Scans all of AD_NAME and writes value into every slot whose name equals adName exactly
	/// (case-sensitive); an unknown name changes nothing.
	/// </summary>
	private void SetBannerValue(Platform platform, string adName, int value)
	{
		for (int i = 0; i < AD_NAME.Length; i++)
		{
			if (AD_NAME [i].Equals(adName))
			{
				banner_dist_android [i] = value;
			}
		}
	}

	/// <summary>
	/// Logs the table as name:weight pairs, e.g. banner:{gdt:0,admob:30,chartboost:0,...}.
	/// </summary>
	private void PrintBannerValue()
	{
		String log = "banner:{";
		for (int i = 0; i < AD_NAME.Length; i++)
		{
			int dis = banner_dist_android [i];
			log += String.Format("{0}:{1},", AD_NAME [i], dis);
		}
		log += "}";
		Debug.Log(log);
	}

	/// <summary>
	/// Same exact match as SetBannerValue, but it stops at the first hit.
	/// </summary>
	private void SetInterValue(Platform platform, string adName, int value)
	{
		for (int i = 0; i < AD_NAME.Length; i++)
		{
			if (AD_NAME [i].Equals(adName))
			{
				inter_dist_android [i] = value;
				break;
			}
		}
	}

	private void PrintInterValue()
	{
		String log = "inter:{";
		for (int i = 0; i < AD_NAME.Length; i++)
		{
			int dis = inter_dist_android [i];
			log += String.Format("{0}:{1},", AD_NAME [i], dis);
		}
		log += "}";
		Debug.Log(log);
	}

	/// <summary>
	/// Persists 1 under AD_REMOVED and updates the live flag, so the banner and interstitial paths
	/// stop at once and the constructor restores the state on later launches. A banner that is
	/// already visible is not hidden here.
	/// </summary>
	public void SaveAdRemove()
	{
		PlayerPrefs.SetInt(AD_REMOVED, 1);
		ad_removed = true;
	}
}
}

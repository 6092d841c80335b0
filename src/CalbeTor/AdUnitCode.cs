/*
 * Holds, as compile-time constants, the fixed keys and unit IDs that the ad, attribution and
 * analytics SDKs are configured with.
 */
using UnityEngine;

namespace CalbeTor
{
//广告的唯一ID号

public class AdUnitCode {
	public const string APPFLYERS_APP_KEY = "YOUR_APPSFLYER_DEV_KEY";

	public const string UNITY_VIDEO_ID = "YOUR_UNITY_GAME_ID";

//admob
	public const string ADMOB_APP_ID = "YOUR_ADMOB_APP_ID";
	#region  广告单元号
	//admob类
	//for android
	public const string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_UNIT_ID";
	/// <summary>
	/// Because these are const, code in other assemblies gets the value baked in when it is
	/// compiled and must be rebuilt after a change.
	/// </summary>
	public const string ADMOB_INTER_ID = "YOUR_ADMOB_INTER_UNIT_ID";
	public const string ADMOB_VIDEO_ID = "YOUR_ADMOB_VIDEO_UNIT_ID";

	public const string IRONSRC_APP_KEY = "YOUR_IRONSOURCE_APP_KEY";

	public const string TALKINGDATA_APP_KEY = "YOUR_TALKINGDATA_APP_KEY";

	public const string FACEBOOK_BANNER_ID = "YOUR_FACEBOOK_BANNER_PLACEMENT_ID";
	public const string FACEBOOK_INTER_ID = "YOUR_FACEBOOK_INTER_PLACEMENT_ID";
	public const string FACEBOOK_VIDEO_ID = "YOUR_FACEBOOK_VIDEO_PLACEMENT_ID";
	#endregion
}
}

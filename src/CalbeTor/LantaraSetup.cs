/*
 * Wraps every ad, event-tracking and SDK-init request as a method call on the current Unity
 * Android activity. Each method looks up UnityPlayer.currentActivity afresh and calls a Java
 * method by name, so those names must exist on the activity or the call fails at runtime. Banner
 * and feed display each remember whether the first show has happened. They send the show call once
 * and a visibility call afterwards. Readiness checks return the activity's bool directly, and
 * nothing is cached here.
 */
using DG.Tweening;
using UnityEngine;

namespace CalbeTor
{
public class LantaraSetup
{
    private static LantaraSetup _instance;

    public static LantaraSetup instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LantaraSetup();
            }
            return _instance;
        }
    }


    private LantaraSetup()
    {

    }

    /// <summary>
    /// Set on the first ShowBanner and never cleared, so HiddenBanner followed by ShowBanner sends
    /// setBannerVisibility rather than showBanner.
    /// </summary>
    private bool isBannerShowed;

    public void ShowBanner()
    {
        Debug.Log("--show banner");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (isBannerShowed)
        {
            currentActivity.Call("setBannerVisibility");
        }
        else
        {
            isBannerShowed = true;
            currentActivity.Call("showBanner");
        }
    }
    public void HiddenBanner()
    {
        Debug.Log("--hide banner");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");

        currentActivity.Call("setBannerInvisibility");
    }

    /// <summary>
    /// Same first-show-then-visibility rule as isBannerShowed, applied to the feed ad.
    /// </summary>
    private bool isFeedShowed;
    public void ShowFeedAd()
    {
        Debug.Log("--show feed");
        // Resets InterTiming's saved time before the feed appears; if InterTiming.Instance is null
        // this throws before any native call.
        InterTiming.Instance.ResetSaveTime();

        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (isFeedShowed)
        {
            currentActivity.Call("setFeedVisibility");
        }
        else
        {
            isFeedShowed = true;
            currentActivity.Call("showFeedAd");
        }
    }
    public void HiddenFeedAd()
    {
        Debug.Log("--hide feed");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("setFeedInvisibility");
    }

    public bool IsInterReady()
    {
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The Java method must return a boolean for Call<bool> to succeed.
        bool ready = currentActivity.Call<bool>("isInsertReady");
        return ready;
    }
    /// <summary>
    /// No readiness check here; AdsManager.PreLoadInter does that before calling.
    /// </summary>
    public void PreloadInter()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("insertPreload");
    }
    public void ShowInter()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("showInsert");
    }

    public bool IsVideoReady()
    {
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        bool ready = currentActivity.Call<bool>("isVideoReady");
        return ready;
    }

    public void PreloadVideo()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("videoPreload");
    }

    public void ShowVideo()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call("showVideo");
    }

    /// <summary>
    /// Forwards the event id and label unchanged to the activity's uMengEventTrack method.
    /// </summary>
    public void TrackEvent(string eventId,string label)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("uMengEventTrack", eventId,label);
    }
    /// <summary>
    /// Called from ApplicationMonitor.Awake under its static initApp guard, so once per process.
    /// </summary>
    public void InitUCSDK()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
        currentActivity.Call("InitUCGameSdk");
    }
}
}

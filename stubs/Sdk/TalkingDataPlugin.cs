// Stand-in for the TalkingData analytics plugin: session start/stop and custom events are
// recorded in Sdk.SdkLog and sent nowhere.
using Sdk;

public static class TalkingDataPlugin
{
    public static void SetLogEnabled(bool enable) { SdkLog.Add("TalkingDataPlugin.SetLogEnabled " + enable); }

    public static void SessionStarted(string appKey, string channelId) { SdkLog.Add("TalkingDataPlugin.SessionStarted " + appKey + " " + channelId); }

    public static void SessionStopped() { SdkLog.Add("TalkingDataPlugin.SessionStopped"); }

    public static void TrackEvent(string actionId) { SdkLog.Add("TalkingDataPlugin.TrackEvent " + actionId); }

    public static void TrackEventWithLabel(string actionId, string actionLabel) { SdkLog.Add("TalkingDataPlugin.TrackEventWithLabel " + actionId + " " + actionLabel); }
}

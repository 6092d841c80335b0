// Interstitial gate: InterTiming.InterShowTiming shows one only once Configuration.InterShowPeriod
// seconds of play have passed since the last, and never while AdsManager.ad_removed, which a paid
// remove-ads purchase sets and saves (AdRemoved).
using System.Linq;
using CalbeTor;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RulesAdTests
{
    static bool Shown() { return AndroidSettings.Log.Any(call => call.StartsWith("showInsert")); }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void InterstitialOnlyAfterThePeriodAndNotWhenAdsRemoved(bool removed)
    {
        Engine.Reset();
        PlayerPrefs.FilePath = null;
        AndroidSettings.Log.Clear();
        Configuration.InterShowPeriod = 60f;
        Application.targetFrameRate = 60; // as GameFacade.Awake sets it: the period counts frames at that rate
        new GameObject("InterTiming").AddComponent<InterTiming>();
        AdsManager.instance.PreLoadInter();
        try
        {
            if (removed) AdsManager.instance.SaveAdRemove();
            Engine.RunFor(59f);
            Assert.False(InterTiming.Instance.InterShowTiming("early"));
            Engine.RunFor(2f);
            Assert.Equal(!removed, InterTiming.Instance.InterShowTiming("due"));
            Assert.Equal(!removed, Shown());
            Assert.False(InterTiming.Instance.InterShowTiming("again")); // the period starts over
        }
        finally
        {
            AdsManager.instance.ad_removed = false;
        }
    }

    // The store pays: the Java side answers the callback proxy the game registered with the paid
    // method (the billing stand-in itself only answers unpaid).
    [Fact]
    public void PaidRemoveAdsIsSavedAndKeptAfterARestart()
    {
        RulesGame.Start();
        RulesGame.ClosePPT().OnSettingClick();
        Engine.RunFor(0.5f);
        try
        {
            Assert.True(RulesGame.Click("IAP"));
            Assert.False(AdsManager.instance.ad_removed); // answered unpaid
            var (activity, listener) = RulesGame.ActivityListener();
            var proxy = (AndroidJavaProxy)listener.GetValue(activity);
            proxy.Invoke("onBuyComplete", new object[] { AndroidSettings.Log.Last(call => call.StartsWith("buyProduct ")).Substring(11) });
            Assert.True(AdsManager.instance.ad_removed);

            RulesGame.Start(freshPrefs: false);
            Assert.True(AdsManager.instance.ad_removed);
        }
        finally
        {
            AdsManager.instance.ad_removed = false;
        }
    }
}

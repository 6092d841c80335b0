// Job tests of the app around the play: Setting and its SDK buttons, ads (banner, feed, foreground
// interstitial), the remote config's shutdown and ad test, the device language, prefs across restarts,
// the AI player, the debug log button and the rank button.
using System.Diagnostics;
using System.Text.RegularExpressions;
using Xunit;

public class JobsAppTests
{
    static string[] Screens(string output) { return output.Split("screen:\n"); }

    // The first Play goes through the tutorial: two straight throws.
    const string Tutorial = "tap playBtn; swipe 375 260 375 700; wait 3; swipe 375 260 375 700; wait 3; ";

    [Fact]
    public void Setting_PrivacyRateShareMoreGamesAndRefusedRemoveAds()
    {
        using var run = new PlayerRun();
        string[] s = Screens(run.Run("tap OnCloseBtnClick; tap settingBtn; tap volumeBtn; tap Rate; tap Share; tap MoreGame; "
            + "tap IAP; tap ppBtn; screen"));

        Assert.Contains("\"Voice\": 0", File.ReadAllText(run.Prefs));   // the sound switch, saved off
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=", run.Log);
        Assert.Contains("sdk: GPShare.share", run.Log);
        Assert.Contains("OpenURL http://moregames.example", run.Log);
        // Billing answers unpaid: the failure callback runs.
        Assert.Matches(new Regex(@"android: buyProduct \S+removead\n(.*\n)*IAP fail"), run.Log);
        Assert.Contains("panel Setting", s[1]);
        Assert.Contains("panel PPT\n    text text: 　　Privacy policy", s[1]);
    }

    // The last banner call of a run: the banner state where the run stopped.
    static string Banner(string log)
    {
        var calls = Regex.Matches(log, "android: (showBanner|setBannerVisibility|setBannerInvisibility)");
        return calls.Count == 0 ? "none" : calls[^1].Groups[1].Value == "setBannerInvisibility" ? "hidden" : "shown";
    }

    [Fact]
    public void Ads_BannerOnStartStoreEnergyUp_FeedOnPauseAndRestart_InterstitialOnForeground()
    {
        using var run = new PlayerRun();
        run.Run("tap OnCloseBtnClick");
        Assert.Equal("shown", Banner(run.Log));
        run.Run("tap storeBtn");
        Assert.Equal("shown", Banner(run.Log));
        run.Run("tap propBtn");
        Assert.Equal("shown", Banner(run.Log));
        run.Run("tap settingBtn");
        Assert.Equal("hidden", Banner(run.Log));

        // In a round: Pause shows the feed ad, continuing hides it; so does the restart confirmation.
        run.Run(Tutorial + "tap OnPauseBtnClick; tap OnContinueClick; tap OnRefreshBtnClick; tap restartVerify/OnContinueClick; "
            + "wait 33; background; foreground; wait 26; background; foreground; wait 2");
        Assert.Equal("hidden", Banner(run.Log));
        var feed = Regex.Matches(run.Log, "android: (showFeedAd|setFeedVisibility|setFeedInvisibility)");
        Assert.Equal("showFeedAd setFeedInvisibility setFeedVisibility setFeedInvisibility",
            string.Join(" ", feed.Select(m => m.Groups[1].Value)));

        // Back from the background in play (game speed 1.8): the period (60 s since the feed ad) is
        // real time, so no interstitial 34 s on, one 62 s on.
        string[] back = run.Log.Split("--Enter Foreground");
        Assert.DoesNotContain("android: showInsert", back[^2]);
        Assert.Contains("android: showInsert", back[^1]);
        Assert.Contains("xx-InterAdsPos EnterForeground", back[^1]);
    }

    [Fact]
    public void RemoteConfig_ShutdownMakesPlayDoNothing_AdTestLogButtonWorks()
    {
        string items = Path.Combine(Path.GetTempPath(), "bb-" + Guid.NewGuid().ToString("N") + ".json");
        File.WriteAllText(items, "[{\"conKey\":\"shutdown2d_190713\",\"conValue\":\"yes\"},{\"conKey\":\"AdTest\",\"conValue\":\"1\"}]");
        string ads = items + ".ads";
        File.WriteAllText(ads, "{\"Version\":1,\"Group\":\"g\",\"Channel\":\"lantara\",\"banners\":[{\"Label\":\"admob\",\"MinVersion\":50}],\"inters\":[],\"videos\":[]}");
        var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        foreach (var arg in new[] { Path.Combine(AppContext.BaseDirectory, "ConfigServer.dll"), "0", items, ads }) info.ArgumentList.Add(arg);
        using var server = Process.Start(info);
        try
        {
            string url = Regex.Match(server.StandardOutput.ReadLine(), @"listening (\S+)").Groups[1].Value;
            using var run = new PlayerRun();
            string[] s = Screens(run.Run("tap OnCloseBtnClick; tap playBtn; wait 2; screen; tap settingBtn; tap LogBtn; screen",
                "--config-server", url));

            Assert.DoesNotContain("zen request error", run.Log);
            // The ad versions set the banner weights: fetched at the start, and again by the log button.
            Assert.Equal(2, Regex.Matches(run.Log, "banner:{gdt:0,admob:50,").Count);
            Assert.Contains("panel GameStart", s[1]);
            Assert.DoesNotContain("panel Game\n", s[1]);
            Assert.DoesNotContain("TutorialManager/tip", s[1]);
            // AdTest on: the log button asks ZenAdRequest for the test config and shows the ad log.
            Assert.Contains("tap LogBtn: ok", s[1]);
            Assert.Matches(new Regex(@"label Canvas/LogShowText: \d+-60 i:1 v:1 1\n"), s[2]);
            Assert.Contains("label Canvas/TipPopUp/Text: success", s[2]);
        }
        finally
        {
            server.Kill();
            File.Delete(items);
            File.Delete(ads);
        }
    }

    [Fact]
    public void Language_ChineseDeviceShowsChineseTexts()
    {
        using var run = new PlayerRun();
        run.Environment["LC_ALL"] = "zh_CN.UTF-8";
        string[] s = Screens(run.Run("tap OnCloseBtnClick; screen; tap storeBtn; tap B-ball/ballScrollRect/ballGroup/ball_5/selectBtn; screen"));

        Assert.Contains("curMode/bestScoreText: 最高分", s[1]);
        Assert.Contains("text B-ball/BallBtn/Text_Ch", s[2]);
        Assert.DoesNotContain("Text_En", s[2]);
        Assert.Contains("text title: 金币不足。", s[2]);
    }

    [Fact]
    public void Persistence_StarsAndBestScoreKeptAcrossRestarts()
    {
        using var run = new PlayerRun();
        string first = run.Run("tap OnCloseBtnClick; tap storeBtn; tap B-ball/ballScrollRect/ballGroup/ball_5/selectBtn; tap OnADBtnClick; "
            + "tap backBtn; " + Tutorial + "wait 2; swipe 375 260 375 700; wait 2; swipe 375 260 375 700; wait 70; screen");
        string best = Regex.Match(first, @"text thisScoreText: (\d+)").Groups[1].Value;
        Assert.NotEqual("0", best);

        string[] s = Screens(run.Run("screen"));
        Assert.Contains("star/starText: ×30", s[1]);
        Assert.Contains("curMode/BestScore: " + best + "\n", s[1]);
    }

    [Fact]
    public void AI_PlaysARoundByItselfToGameOver()
    {
        using var run = new PlayerRun();
        string[] s = Screens(run.Run("tap OnCloseBtnClick; " + Tutorial + "screen; wait 70; screen; tap modelsBtn; tap hundredBallBtn; wait 40; screen", "--ai"));

        Assert.Contains("panel Game\n", s[1]);
        Assert.Contains("panel GameOver", s[2]);
        Assert.Matches(new Regex(@"text thisScoreText: [1-9]\d*\n"), s[2]);
        // A Count round after the Time round plays its ten balls to the end too.
        Assert.Contains("panel GameOver", s[3]);
    }

    [Fact]
    public void DebugLogButton_ShownWithSettingTogglesAdLog()
    {
        using var run = new PlayerRun();
        string[] s = Screens(run.Run("tap OnCloseBtnClick; tap LogBtn; tap settingBtn; tap LogBtn; screen; tap LogBtn; screen; tap OnBackClick; tap LogBtn"));

        Assert.Contains("tap LogBtn: not found", s[0]);
        Assert.Matches(new Regex(@"label Canvas/BuildDate: .+\+\d+\n"), s[1]);
        Assert.Matches(new Regex(@"label Canvas/LogShowText: \d+-60 i:1 v:1 0\n"), s[1]);
        Assert.DoesNotContain("Canvas/BuildDate", s[2]);
        Assert.EndsWith("tap LogBtn: not found\nquit: ok\n", s[2]);
    }

    [Fact]
    public void Rank_ShowsTheLeaderboard()
    {
        using var run = new PlayerRun();
        run.Run("tap OnCloseBtnClick; tap OnRankClick");

        Assert.Contains("--show leaderboard", run.Log);
    }
}

// Job tests of the shop panels: Store (skins), StarNotEnough (video stars), EnergyUp (upgrades), Buy.
// Stars are earned as a user without them would: StarNotEnough's rewarded video, 30 a time.
using System.Text;
using Xunit;

public class JobsShopTests
{
    // The screens a run printed, in order (0 is what came before the first `screen`).
    static string[] Screens(string output) { return output.Split("screen:\n"); }

    // n times: tap what asks for more stars than owned, then watch StarNotEnough's video (+30 each).
    static string EarnStars(string tapThatAsks, int times)
    {
        var script = new StringBuilder();
        for (int i = 0; i < times; i++) script.Append("tap " + tapThatAsks + "; tap OnADBtnClick; ");
        return script.ToString();
    }

    const string Ball = "B-ball/ballScrollRect/ballGroup/ball_";

    [Fact]
    public void Store_BuysSkinWithStars_SelectsOwnedSkin_UnlocksVideoSkin()
    {
        using var run = new PlayerRun();
        string[] s = Screens(run.Run("tap OnCloseBtnClick; tap storeBtn; " + EarnStars(Ball + "3/selectBtn", 10)
            + "screen; tap " + Ball + "3/selectBtn; screen; tap " + Ball + "1/selectBtn; screen; tap " + Ball + "2/selectBtn; "
            + "tap " + Ball + "1/selectBtn; screen"));

        Assert.Contains("StarBar/starText: ×300", s[1]);
        Assert.Contains(Ball + "3/selectBtn/star/Text: 300", s[1]);
        Assert.DoesNotContain(Ball + "1/selectBtn/select_Text", s[1]);   // ball 1 owned and selected
        // Bought: 300 stars taken, the price gone, ball 3 selected (no "Select"), ball 1 selectable.
        Assert.Contains("StarBar/starText: ×0", s[2]);
        Assert.DoesNotContain(Ball + "3/selectBtn/star/Text", s[2]);
        Assert.DoesNotContain(Ball + "3/selectBtn/select_Text", s[2]);
        Assert.Contains(Ball + "1/selectBtn/select_Text: Select", s[2]);
        // Owned ball 1 selected again, for free.
        Assert.Contains(Ball + "3/selectBtn/select_Text: Select", s[3]);
        Assert.DoesNotContain(Ball + "1/selectBtn/select_Text", s[3]);
        Assert.Contains("StarBar/starText: ×0", s[3]);
        // Ball 2 came with a video and is owned: selectable once ball 1 is selected again.
        Assert.Contains("xx-RewardedAdsPos reward ball", run.Log);
        Assert.Contains(Ball + "2/selectBtn/select_Text: Select", s[4]);
    }

    [Fact]
    public void StarNotEnough_VideoRewardAddsStarsAndCloses()
    {
        using var run = new PlayerRun();
        string[] s = Screens(run.Run("tap OnCloseBtnClick; tap storeBtn; tap " + Ball + "5/selectBtn; screen; tap OnADBtnClick; screen"));

        Assert.Contains("panel StarNotEnough\n    text title: Star inadequate", s[1]);
        Assert.Contains("StarBar/starText: ×0", s[1]);
        Assert.Contains("android: showVideo", run.Log);
        Assert.DoesNotContain("panel StarNotEnough", s[2]);
        Assert.Contains("StarBar/starText: ×30", s[2]);
        Assert.Contains(Ball + "5/selectBtn/star/Text: 300", s[2]);   // 30 stars buy nothing yet
    }

    [Fact]
    public void EnergyUp_UpgradesModeAndCrazyRowsWhenAffordable()
    {
        using var run = new PlayerRun();
        const string mode = "EndlessMode/Lv right/levelButton", crazy = "Crazy/Lv right/levelButton";
        string[] s = Screens(run.Run("tap OnCloseBtnClick; tap propBtn; screen; "
            + EarnStars(mode, 17) + "tap " + mode + "; wait 2; screen; "
            + EarnStars(crazy, 67) + "tap " + crazy + "; wait 2; screen"));

        Assert.Contains("EndlessMode/Lv right/levelButton/Text: 500", s[1]);
        Assert.Contains("Crazy/Lv right/levelButton/Text: 2.0K", s[1]);
        // 17 videos = 510 stars; the Endless row costs 500 and goes to Lv.2 (next costs 1000).
        Assert.Contains("StarBar/starText: ×10", s[2]);
        Assert.Contains("EndlessMode/Lv_text: Lv.2", s[2]);
        Assert.Contains("EndlessMode/Lv right/levelButton/Text: 1.0K", s[2]);
        Assert.Contains("TimeMode/Lv_text: Lv.1", s[2]);
        // 10 + 67 videos = 2020 stars; the crazy row costs 2000 and goes to Lv2 (next costs 4000).
        Assert.Contains("StarBar/starText: ×20", s[3]);
        Assert.Contains("Crazy/Lv_text: Lv2", s[3]);
        Assert.Contains("Crazy/Lv right/levelButton/Text: 4.0K", s[3]);
        Assert.Contains("button Crazy/Lv right/levelButton: interactable", s[3]);
    }

    // Outside test mode (the scene's testMode is false) the video and pack buttons only click
    // (their code sits inside a testMode branch); the panel opens over its caller, hiding it, and back restores it.
    [Fact]
    public void Buy_OpensOverCallerAndBackRestoresIt()
    {
        using var run = new PlayerRun();
        string[] s = Screens(run.Run("tap OnCloseBtnClick; tap propBtn; tap OnBuyClick; screen; tap backBtn; screen"));

        Assert.Contains("panel Buy\n    text star/starText: ×0", s[1]);
        Assert.DoesNotContain("panel EnergyUp", s[1]);
        Assert.Contains("button OnBuy4Click: interactable", s[1]);
        Assert.DoesNotContain("panel Buy", s[2]);
        Assert.Contains("panel EnergyUp", s[2]);
        Assert.Contains("button EndlessMode/Lv right/levelButton: interactable", s[2]);
    }
}

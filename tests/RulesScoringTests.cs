// Scoring, stars and the frenzy: GameManager.Goal during a running round (clean goals' combo and cap:
// the Frenzy job test), and the frenzy's countdown after the reward offer.
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RulesScoringTests
{
    static int Goal(bool bounced, GameObject board)
    {
        int before = GameManager.Instance.curScore;
        GameManager.Instance.Goal(board, bounced);
        return GameManager.Instance.curScore - before;
    }

    [Fact]
    public void RimShotScoresOneAndBreaksTheCombo()
    {
        RulesGame.Round();
        var board = RulesGame.Board();
        Assert.Equal(new[] { 2, 4, 1, 2 }, new[] { Goal(false, board), Goal(false, board), Goal(true, board), Goal(false, board) });
    }

    // A clean goal in a frenzy is the Frenzy job test's; here the rim shot's 1, doubled.
    [Fact]
    public void FrenzyDoublesThePoints()
    {
        RulesGame.Round();
        GameManager.Instance.EnterCrazy();
        Assert.Equal(2, Goal(true, RulesGame.Board()));
    }

    [Fact]
    public void AStarPerTenPointsCarryingTheRemainder()
    {
        RulesGame.Round();
        var board = RulesGame.Board();
        Goal(false, board); Goal(false, board); Goal(false, board); // 2+4+8 = 14: one star, 4 carried
        Engine.RunFor(3f);
        Assert.Equal(1, GameManager.Instance.starCount);
        Goal(false, board); // 4+16 = 20: two stars
        Engine.RunFor(3f);
        Assert.Equal(3, GameManager.Instance.starCount);
    }

    // The offer's video is closed without its reward (the Java side never answers); a frenzy the
    // meter starts later still runs out.
    [Fact]
    public void AfterASkippedRewardVideoTheNextFrenzyStillRunsOut()
    {
        var game = RulesGame.Round(GameMode.MultiMode);
        typeof(Game).GetMethod("OnTriggerReward", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(game, null);
        var (activity, listener) = RulesGame.ActivityListener();
        var proxy = listener.GetValue(activity);
        listener.SetValue(activity, null);
        try
        {
            Assert.True(RulesGame.Click("ADCrazy"));
        }
        finally
        {
            listener.SetValue(activity, proxy);
        }
        Engine.RunFor(4f);
        game.OnUpdateUI(0, 15);
        Assert.True(GameManager.Instance.IsCrazy());
        Engine.RunFor(12f);
        Assert.False(GameManager.Instance.IsCrazy());
    }
}

// Scoring and stars: GameManager.Goal during a running round (clean goals' combo and cap: the Frenzy job test).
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
}

// Scoring and stars: GameManager.Goal during a running round.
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
    public void CleanShotsScoreTwoToTheComboCappedAtFiveAndKeepTheBest()
    {
        RulesGame.Round();
        var board = RulesGame.Board();
        var points = new int[6];
        for (int i = 0; i < 6; i++) points[i] = Goal(false, board);
        Assert.Equal(new[] { 2, 4, 8, 16, 32, 32 }, points);
        Assert.Equal(94, PlayerPrefs.GetInt("BestScore" + (int)GameMode.EndlessMode));
    }

    [Fact]
    public void RimShotScoresOneAndBreaksTheCombo()
    {
        RulesGame.Round();
        var board = RulesGame.Board();
        Assert.Equal(new[] { 2, 4, 1, 2 }, new[] { Goal(false, board), Goal(false, board), Goal(true, board), Goal(false, board) });
    }

    [Theory]
    [InlineData(false, 4)]
    [InlineData(true, 2)]
    public void FrenzyDoublesThePoints(bool bounced, int expected)
    {
        RulesGame.Round();
        GameManager.Instance.EnterCrazy();
        Assert.Equal(expected, Goal(bounced, RulesGame.Board()));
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

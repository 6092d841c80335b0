// Upgrade costs: Tools' formulas over RecordData.LevelExp and the gates of GameFacade.LoadLevelStats.
using UnityEngine;
using Xunit;

public class RulesCostTests
{
    [Theory]
    [InlineData(50, 25000)]
    [InlineData(51, 0)]
    public void LevelTargetIsFiveHundredPerLevelUpToFifty(int level, int expected)
    {
        // At 500 per level, level 50 gives 50 × 500 = 25000, and level 51, past the cap, gives 0.
        Assert.Equal(expected, Tools.GetLevelTarget(level));
    }

    [Theory]
    [InlineData(2, 250f, 750)]
    [InlineData(0, 250f, 0)]
    public void ModeLevelCostIsWhatIsLeftOfTheTarget(int level, float exp, int expected)
    {
        // Level 2's target is 1000, and 1000 − 250 = 750 is left; level 0 costs nothing.
        Assert.Equal(expected, Tools.GetLevelScore(level, exp));
    }

    [Theory]
    [InlineData(3, 0.4f, 3600)]
    [InlineData(0, 0f, 0)]
    public void ImproveCostIsTheMissingShareTimesTwoThousandPerLevel(int level, float share, int expected)
    {
        // The share is applied to LevelExp[level − 1], and level 0 skips that index. For level 3
        // and a share of 0.4, the missing 0.6 × 2000 × 3 = 3600.
        float exp = level > 0 ? share * RecordData.LevelExp[level - 1] : 0f;
        Assert.Equal(expected, Tools.GetTimedScore(level, exp));
    }
}

[Collection("engine")]
public class RulesCostTableTests
{
    [Fact]
    public void CostTableLeavesMaxedLevelsAtZero()
    {
        RulesGame.Start();
        PlayerPrefs.SetInt(RecordData.ModeLevels[1], 50);
        PlayerPrefs.SetInt(RecordData.ModeLevels[2], 2);
        PlayerPrefs.SetInt(RecordData.ModeExps[2], 250);
        PlayerPrefs.SetInt(RecordData.ImproveLv, 10);
        // Mode 1 at level 50 and improve level 10 cost 0; mode 2 at level 2 with 250 exp costs
        // 750.
        Assert.Equal(new[] { 500, 0, 750, 500, 500, 0 }, GameFacade.Instance.LoadLevelStats());
    }
}

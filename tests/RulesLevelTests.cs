// Mode level and improve level progress: Game.OnUpdateUI caps at 50 / 10 (the level job test checks the carry).
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[Collection("engine")]
public class RulesLevelTests
{
    static Game Round(int level, int exp, int improveLv, int improveExp)
    {
        // The round starts first, and the prefs are then overwritten, so the next OnUpdateUI works
        // from these values.
        var game = RulesGame.Round();
        PlayerPrefs.SetInt(RecordData.ModeLevels[0], level);
        PlayerPrefs.SetInt(RecordData.ModeExps[0], exp);
        PlayerPrefs.SetInt(RecordData.ImproveLv, improveLv);
        PlayerPrefs.SetInt(RecordData.ImproveExp, improveExp);
        return game;
    }

    [Fact]
    public void LevelsStopAtFiftyAndTenWithTheBarsFull()
    {
        // Level 49 with 24400 exp is 600 short of the 25000 target, and improve level 9 starts
        // with 686000 exp.
        var game = Round(49, 24400, 9, 686000);
        // On the second pass both levels are already capped, so exp stays at the cap and both bars
        // stay at 1.
        for (int i = 0; i < 2; i++) // reaching the cap, then at the cap
        {
            game.OnUpdateUI(1000, 0);
            Assert.Equal(50, GameManager.Instance.GetModeLevel(GameMode.EndlessMode));
            Assert.Equal(Tools.GetLevelTarget(50), PlayerPrefs.GetInt(RecordData.ModeExps[0]));
            Assert.Equal(1f, game.exp.fillAmount);
            Assert.Equal(10, PlayerPrefs.GetInt(RecordData.ImproveLv));
            // Improve exp stops at LevelExp[9], the last entry of the table.
            Assert.Equal(RecordData.LevelExp[9], PlayerPrefs.GetInt(RecordData.ImproveExp));
            Assert.Equal(1f, game.improveProcessBar.fillAmount);
        }
    }
}

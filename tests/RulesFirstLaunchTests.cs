// First launch: GameFacade.Awake writes the defaults under the RecordData keys once.
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RulesFirstLaunchTests
{
    [Fact]
    public void FirstLaunchWritesTheDefaults()
    {
        // Fresh prefs make Awake see a first launch.
        RulesGame.Start();
        var gm = GameManager.Instance;
        // Modes 0 to 4 each start at level 1 with 0 exp.
        for (int m = 0; m < 5; m++)
        {
            Assert.Equal(1, gm.GetModeLevel((GameMode)m));
            Assert.Equal(0, PlayerPrefs.GetInt(RecordData.ModeExps[m]));
        }
        Assert.Equal(1, PlayerPrefs.GetInt(RecordData.ImproveLv));
        Assert.Equal(0, gm.starCount);
        Assert.Equal(GameMode.TimeMode, gm.model);
        // The key is the prefix with the item number appended, so ball 1 and board 1 are marked
        // owned.
        Assert.Equal(1, PlayerPrefs.GetInt(RecordData.StoreBall + 1));
        Assert.Equal(1, PlayerPrefs.GetInt(RecordData.StoreBoard + 1));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBall"));
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBoard"));
        Assert.Equal(3, GameFacade.Instance.CalculateProgressScore()); // other balls and boards locked
        Assert.True(GameFacade.Instance.IsVoiceEnabled());
        // The top panel is the PPT pop-up of type Pause, over GameStart.
        Assert.Equal(UIPanelType.Pause, PanelManager.Instance.CurrentPanel().GetPanelType()); // PPT
    }
}

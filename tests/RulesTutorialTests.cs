// Tutorial flags: GameStart.OnPlayClick sets bit 1 (common) or bit 2 (bounce) of "Tutorial" and
// RecordData.CurTutorial (the TutorialType the tutorial scene reads), or starts the round. The
// common tutorial's first and second plays are the Tutorial job test's; here the bounce one.
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RulesTutorialTests
{
    [Theory]
    [InlineData(GameMode.BounceMode, 1, true, 3, TutorialType.Bounce)]
    [InlineData(GameMode.BounceMode, 2, false, 2, null)]
    public void FirstPlayOfAModeRunsItsTutorialOnce(GameMode mode, int flags, bool tutorial, int flagsAfter, TutorialType? type)
    {
        RulesGame.Start();
        PlayerPrefs.SetInt("Tutorial", flags);
        GameManager.Instance.model = mode;
        RulesGame.ClosePPT().OnPlayClick();
        Engine.RunFor(1f);
        Assert.Equal(flagsAfter, PlayerPrefs.GetInt("Tutorial"));
        if (type != null) Assert.Equal(type, (TutorialType)PlayerPrefs.GetInt(RecordData.CurTutorial));
        Assert.Equal(tutorial, !GameFacade.Instance.mainCamera.activeInHierarchy);
        Assert.Equal(tutorial ? UIPanelType.GameStart : UIPanelType.Game, PanelManager.Instance.CurrentPanel().GetPanelType());
    }
}

// Panel stack: PanelManager EnterPanel (overlay), PopPanel(bool) (close), PopPanel(type) (switch),
// CurrentPanel and GetPanelByType, over the player's panel prefabs.
using UnityEngine;
using Xunit;

/// <summary>
/// Tests in the "engine" collection run one at a time, since each drives the shared
/// PanelManager.Instance and restarts the game.
/// </summary>
[Collection("engine")]
public class RulesPanelTests
{
    static CanvasGroup Group(BasePanel panel) { return panel.GetComponent<CanvasGroup>(); }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OverlayPausesThePanelBelowAndCloseResumesIt(bool keepVisible)
    {
        RulesGame.Start();
        var start = RulesGame.ClosePPT();
        var pm = PanelManager.Instance;
        pm.EnterPanel(UIPanelType.Setting, keepVisible);
        var setting = pm.CurrentPanel();
        Assert.Equal(UIPanelType.Setting, setting.GetPanelType());
        Assert.Same(start, pm.CurrentPanel(UIPanelType.GameStart));
        // With keepVisible the panel below stays drawn at alpha 1; without it, alpha drops to 0.
        // It stops taking input in both cases.
        Assert.Equal(keepVisible ? 1f : 0f, Group(start).alpha);
        Assert.False(Group(start).blocksRaycasts);

        pm.PopPanel(!keepVisible); // true restores what the overlay hid
        Assert.Same(start, pm.CurrentPanel());
        Assert.Null(pm.CurrentPanel(UIPanelType.Setting));
        // The closed overlay is only hidden (alpha 0), so the setting reference still points to a
        // live object.
        Assert.Equal(0f, Group(setting).alpha);
        Assert.Equal(1f, Group(start).alpha);
        Assert.True(Group(start).blocksRaycasts);
    }

    [Fact]
    public void SwitchReplacesTheTopAndCachesThePanel()
    {
        RulesGame.Start();
        var start = RulesGame.ClosePPT();
        var pm = PanelManager.Instance;
        // Null here shows the Store panel has not been created yet, so the switch below must build
        // it.
        Assert.Null(pm.GetPanelByType(UIPanelType.Store));
        pm.PopPanel(UIPanelType.Store);
        Assert.Equal(UIPanelType.Store, pm.CurrentPanel().GetPanelType());
        Assert.Same(pm.CurrentPanel(), pm.GetPanelByType(UIPanelType.Store));
        // A switch removes GameStart from the stack instead of stacking Store over it.
        Assert.Null(pm.CurrentPanel(UIPanelType.GameStart));
        Assert.Equal(0f, Group(start).alpha);
    }

    [Fact]
    public void EnteringThePanelOnTopAgainDoesNotStackItTwice()
    {
        RulesGame.Start();
        RulesGame.ClosePPT();
        var pm = PanelManager.Instance;
        // GameStart is already on top, so entering it again leaves one entry, and one pop empties
        // the stack.
        pm.EnterPanel(UIPanelType.GameStart, true);
        pm.PopPanel(false);
        Assert.Null(pm.CurrentPanel());
    }
}

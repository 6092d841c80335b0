// Revive: the Continue panel over a round; star revive (150) on the huawei channel, video elsewhere
// (the channel is the last part of Application.identifier).
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RulesReviveTests
{
    static Continue Offer(string identifier)
    {
        RulesGame.Round(GameMode.EndlessMode, identifier);
        PanelManager.Instance.EnterPanel(UIPanelType.Continue, true);
        return (Continue)PanelManager.Instance.CurrentPanel(UIPanelType.Continue);
    }

    // Elsewhere the video revive: the Continue job test taps it.
    [Fact]
    public void ChannelPicksStarOrVideoRevive()
    {
        var panel = Offer("com.example.huawei");
        Assert.True(panel.starCrazy.gameObject.activeInHierarchy);
        Assert.False(panel.ADCrazy.gameObject.activeInHierarchy);
    }

    [Fact]
    public void StarReviveCostsHundredFiftyAndIsRefusedBelow()
    {
        var panel = Offer("com.example.huawei");
        GameManager.Instance.starCount = 149;
        panel.OnStarReliveClick();
        Assert.Equal(149, GameManager.Instance.starCount);
        Assert.Same(panel, PanelManager.Instance.CurrentPanel());

        GameManager.Instance.starCount = 150;
        panel.OnStarReliveClick();
        Assert.Equal(0, GameManager.Instance.starCount);
        Assert.Equal(UIPanelType.Game, PanelManager.Instance.CurrentPanel().GetPanelType());
        Assert.False(GameManager.Instance.reliveable);
    }
}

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

    [Theory]
    [InlineData("com.example.huawei", true)]
    [InlineData("com.example.test", false)]
    public void ChannelPicksStarOrVideoRevive(string identifier, bool stars)
    {
        var panel = Offer(identifier);
        Assert.Equal(stars, panel.starCrazy.gameObject.activeInHierarchy);
        Assert.Equal(!stars, panel.ADCrazy.gameObject.activeInHierarchy);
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

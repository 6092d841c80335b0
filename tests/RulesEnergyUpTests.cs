// EnergyUp: the crazy row at its cap (level 10) offers no purchase, like the mode rows at 50; the
// rows' page scroll starts over on each opening.
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RulesEnergyUpTests
{
    static EnergyUp Open()
    {
        RulesGame.ClosePPT().OnPropClick();
        Engine.RunFor(0.5f);
        return (EnergyUp)PanelManager.Instance.CurrentPanel();
    }

    [Fact]
    public void CrazyRowAtLevelTenHasNoBuyButton()
    {
        RulesGame.Start();
        PlayerPrefs.SetInt(RecordData.ImproveLv, 10);
        var panel = Open();
        Assert.False(panel.lvUpBtns[5].Find("Lv right/levelButton").gameObject.activeInHierarchy);
    }

    [Fact]
    public void ScrollStartsOverOnEachOpening()
    {
        RulesGame.Start();
        Open();
        for (int i = 0; i < 2; i++) { Assert.True(RulesGame.Click("OnUpClick")); Engine.RunFor(0.3f); }
        Assert.True(RulesGame.Click("backBtn"));
        Engine.RunFor(0.5f);
        Assert.True(RulesGame.Click("propBtn"));
        Engine.RunFor(0.5f);
        var row = ((EnergyUp)PanelManager.Instance.CurrentPanel()).lvUpBtns[0];
        float y = row.localPosition.y;
        Assert.True(RulesGame.Click("OnUpClick"));
        Engine.RunFor(0.3f);
        Assert.Equal(y + 160f, row.localPosition.y, 1);
    }
}

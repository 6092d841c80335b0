// Skins: Store.OnBallSelect buys for 300 stars, selects owned skins for free, and on the huawei
// channel refuses too few stars with a tip (elsewhere the StarNotEnough pop-up, a job test).
using UnityEngine;
using Xunit;

[Collection("engine")]
public class RulesStoreTests
{
    static Store Open(string identifier, int stars)
    {
        RulesGame.Start(identifier);
        RulesGame.ClosePPT().OnStoreClick();
        Engine.RunFor(0.5f);
        GameManager.Instance.starCount = stars;
        return (Store)PanelManager.Instance.CurrentPanel();
    }

    [Fact]
    public void EnoughStarsBuyAndSelectTheSkin()
    {
        var store = Open("com.example.test", 300);
        store.OnBallSelect(5);
        Assert.Equal(0, GameManager.Instance.starCount);
        Assert.Equal(1, PlayerPrefs.GetInt(RecordData.StoreBall + 5));
        Assert.Equal(5, PlayerPrefs.GetInt("SelectedBall"));
        store.OnBallSelect(1); // owned since the first launch: selected, nothing charged
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBall"));
        Assert.Equal(0, GameManager.Instance.starCount);
    }

    [Fact]
    public void TooFewStarsAreRefused()
    {
        var store = Open("com.example.huawei", 299);
        store.OnBallSelect(5);
        Assert.Equal(299, GameManager.Instance.starCount);
        Assert.Equal(0, PlayerPrefs.GetInt(RecordData.StoreBall + 5));
        Assert.Equal(UIPanelType.Store, PanelManager.Instance.CurrentPanel().GetPanelType());
        Assert.True(GameFacade.Instance.popText.gameObject.activeInHierarchy);
    }
}

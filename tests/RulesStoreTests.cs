// Skins: Store.OnBallSelect/OnBoardSelect buy for 300/500 stars, select owned skins for free, and
// refuse too few stars (StarNotEnough pop-up, or a tip on the huawei channel).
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
        var store = Open("com.example.test", 800);
        store.OnBallSelect(5);
        Assert.Equal(500, GameManager.Instance.starCount);
        Assert.Equal(1, PlayerPrefs.GetInt(RecordData.StoreBall + 5));
        Assert.Equal(5, PlayerPrefs.GetInt("SelectedBall"));
        store.OnBoardSelect(3);
        Assert.Equal(0, GameManager.Instance.starCount);
        Assert.Equal(1, PlayerPrefs.GetInt(RecordData.StoreBoard + 3));
        Assert.Equal(3, PlayerPrefs.GetInt("SelectedBoard"));
        store.OnBallSelect(1); // owned since the first launch: selected, nothing charged
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedBall"));
        Assert.Equal(0, GameManager.Instance.starCount);
    }

    [Theory]
    [InlineData("com.example.test", UIPanelType.StarNotEnough)]
    [InlineData("com.example.huawei", UIPanelType.Store)]
    public void TooFewStarsAreRefused(string identifier, UIPanelType top)
    {
        var store = Open(identifier, 299);
        store.OnBallSelect(5);
        Assert.Equal(299, GameManager.Instance.starCount);
        Assert.Equal(0, PlayerPrefs.GetInt(RecordData.StoreBall + 5));
        Assert.Equal(top, PanelManager.Instance.CurrentPanel().GetPanelType());
        Assert.Equal(top == UIPanelType.Store, GameFacade.Instance.popText.gameObject.activeInHierarchy);
    }
}

/*
 * Checks the store. Opened for an ad, it offers a free button that unlocks the item and returns to
 * the scene behind it. Opened from a lock or a locked level, it only sells, and each purchase
 * fails unpaid. Closing it prints an interstitial and leaves after its tween. An unknown free item
 * only closes it.
 */
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void StoreOpenedForAnAdGivesTheItemFree()
    {
        Play("wait 0.02");
        MenuManager.Instance.PushMenu(GameManager.GameState.CupcakeScene);
        // Both flags are set before the push, so the store opens in its ad mode for the cupcake
        // item.
        Game.unlockItemFromLevel = "Cupcake";
        Game.storeCalledForAd = true;
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
        Play("wait 0.02");
        Assert.True(Shown("getItFreeBtn"));

        Play("click Store GetItFreeBtnCallback");
        // The free button removes the lock and goes back to CupcakeScene.
        Assert.False(Shown("lockButton"));
        Assert.Equal(GameManager.GameState.CupcakeScene, Game.currentState);
    }

    [Fact]
    public void LockOpensTheStoreToBuyAndTheVideoButtonToGetItFree()
    {
        ToLevel(3);
        Play("click DressUp LockClicked");
        Assert.False(Shown("getItFreeBtn"));
        Play("click Store CrossBtnCallBack\nwait 0.5\nclick DressUp WatchRewardedVideo\nclick Store GetItFreeBtnCallback");
        Assert.Equal(GameManager.GameState.JoggingDressUpScene, Game.currentState);
        Assert.False(Shown("lockButton"));
    }

    [Fact]
    public void StoreFromALockedLevelSellsAndClosesAfterItsTween()
    {
        ToMap();
        Play("click MapScreen Level4BtnCallBack");
        Assert.False(Shown("getItFreeBtn"));
        // At 0.2 s the bg still prints a scale; by 0.5 s it prints none.
        Assert.Contains("  bg scale (0.", Play("wait 0.2\nshow"));
        Assert.Contains("Store(Clone)\n  bg\n", Play("wait 0.3\nshow"));

        string bought = Play("click Store FullVersionBtnCallBack\nclick Store PurchaseAllDecorationsBtnCallBack\nclick Store PurchaseAllLevelsBtnCallBack\nclick Store NoAdsBtnCallBack");
        // All four buttons are answered unpaid, and level 4 stays locked.
        Assert.Equal(4, bought.Split("OnPurchaseFailed").Length - 1);
        Assert.Equal("True", Game.gameStats.IsLevel4locked);

        Assert.Contains("[ad] interstitial", Play("click Store CrossBtnCallBack"));
        // The store stays until between 0.45 s and 0.5 s after the cross, then the state returns
        // to the map.
        Play("wait 0.45");
        Assert.Equal(GameManager.GameState.Store, Game.currentState);
        Play("wait 0.05");
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
        Assert.False(Shown("Store"));
    }

    [Fact]
    public void UnknownFreeItemOnlyClosesTheStore()
    {
        ToMap();
        // "Nothing" names no item, so the free button only closes the store.
        Game.unlockItemFromLevel = "Nothing";
        Play("click MapScreen Level5BtnCallBack\nclick Store GetItFreeBtnCallback");
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
    }
}

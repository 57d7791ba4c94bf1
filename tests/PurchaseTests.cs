/*
 * Checks in-app purchases. A purchase from the store fails unpaid and unlocks nothing, and
 * restoring prints that it is not supported. Each delivered SKU sets exactly the gameStats flags
 * compared here.
 */
using Xunit;

public class PurchaseTests : GameTest
{
    [Fact]
    public void BuyIsAnsweredUnpaidAndRestoreIsNotSupported()
    {
        ToMap();
        string said = Play("click MapScreen Level2BtnCallBack\nclick Store PurchaseAllLevelsBtnCallBack");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + InAppPurchases.SKU_PURCHASE_ALL_LEVELS + "'", said);
        Assert.Equal("True", Game.gameStats.IsLevel2locked);

        var log = new System.IO.StringWriter();
        // A separate writer collects the console output, so the check sees only what
        // RestorePurchases prints.
        System.Console.SetOut(log);
        InAppPurchases.Instance.RestorePurchases();
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform.", log.ToString());
    }

    [Fact]
    public void DeliveredPurchasesUnlockWhatTheySell()
    {
        var stats = Game.gameStats;
        Deliver(InAppPurchases.SKU_PURCHASE_ALL_DECORATION);
        // All-decorations unlocks the three item sets but leaves level 2 locked and ads on.
        Assert.Equal(new[] { "False", "False", "False", "True", "False" }, new[] { stats.JoggingItemLocked, stats.DateItemLocked, stats.CinemaItemLocked, stats.IsLevel2locked, stats.AdsRemoved });

        Deliver(InAppPurchases.SKU_PURCHASE_REMOVEADS);
        Assert.Equal("True", stats.AdsRemoved);

        Deliver(InAppPurchases.SKU_PURCHASE_ALL_LEVELS);
        Assert.Equal(new[] { "False", "False", "False", "False", "False" }, new[] { stats.IsLevel2locked, stats.IsLevel3locked, stats.IsLevel4locked, stats.IsLevel5locked, stats.IsLevel6locked });

        // A fresh GameStats is used so the full version is checked alone: it unlocks level 6 and
        // the cinema and date items, and removes ads.
        Game.gameStats = stats = new GameStats();
        Deliver(InAppPurchases.SKU_PURCHASE_FULL_VERSION);
        Assert.Equal(new[] { "False", "False", "False", "True" }, new[] { stats.IsLevel6locked, stats.CinemaItemLocked, stats.DateItemLocked, stats.AdsRemoved });
    }
}

/*
 * Plays level 1. In the Mixer, ingredients are dragged into the bowl while a step counter
 * advances. The Oven bakes twice, with its door, tray and button taken in turn. Completing the
 * cupcake scene unlocks level 2 and returns to the map. One test also checks that removing ads
 * stops the interstitial on leaving the Mixer.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class Level1Tests : GameTest
{
    /// <summary>
    /// Drops all six ingredients, then waits 3 s, because the milk only reaches the bowl after that
    /// wait (the first test shows milkInBowl only after 3 s).
    /// </summary>
    const string Ingredients = "drag \"Egg Dragable\" bowl\ndrag \"Choclate Dragable\" bowl\ndrag \"butter Dragable\" bowl\ndrag \"powder Dragable\" bowl\ndrag \"sugar Dragable\" bowl\ndrag milk bowl\nwait 3";

    [Fact]
    public void MixingFillsTheBowlStepByStep()
    {
        ToLevel(1);
        Play("wait 1");
        Assert.Equal(0f, Find("startPopup").GetComponent<RectTransform>().anchoredPosition.y);
        Assert.StartsWith("Let's bake", Get<Text>("startPopupText").text);
        // The mixer tool is hidden at first; in this test it appears once egg, milk and sugar are
        // in the bowl.
        Assert.False(Shown("mixer tool"));

        Play("click Mixer StartPopupCrossBtnCallBack\ndrag \"Egg Dragable\" bowl\nwait 0.5");
        Assert.True(Shown("eggInBowl") && Shown("step1Lit") && !Shown("step2Lit"));
        Play("drag milk bowl");
        Assert.True(Shown("milkBottle"));
        Play("wait 3");
        Assert.True(Shown("milkInBowl") && !Shown("milkBottle"));
        Play("drag \"sugar Dragable\" bowl\nwait 0.5");
        Assert.True(Shown("sugarInbowl") && Shown("mixer tool"));

        Assert.Contains("[anim] cakeMixer plays mixer", Play("drag \"mixer tool\" bowl"));
        Assert.True(Shown("nextButton"));
        Assert.Contains("[ad] interstitial", Play("click Mixer NextScene"));
        Assert.Equal(GameManager.GameState.Oven, Game.currentState);
    }

    [Fact]
    public void StepCounterStopsAtItsLastButtonAndADropCountsOnce()
    {
        ToLevel(1);
        // The same butter dropped twice moves buttonNumber only to 1.
        Play("drag \"butter Dragable\" bowl\ndrag \"butter Dragable\" bowl\nwait 0.5");
        Assert.Equal(1, Mixer.Instance.buttonNumber);
        // The other five ingredients and the mixer make seven drops in all, yet buttonNumber ends
        // at 5, its last button.
        Play(Ingredients.Replace("drag \"butter Dragable\" bowl\n", "") + "\ndrag \"mixer tool\" bowl\nwait 0.5");
        Assert.Equal(5, Mixer.Instance.buttonNumber);
    }

    [Fact]
    public void NoInterstitialOnceAdsAreRemoved()
    {
        // Delivered before the level opens, so leaving the Mixer prints no "[ad]" line at all.
        Deliver(InAppPurchases.SKU_PURCHASE_REMOVEADS);
        ToLevel(1);
        Assert.DoesNotContain("[ad]", Play("click Mixer NextScene"));
    }

    void ToOven()
    {
        ToLevel(1);
        Play("click Mixer NextScene");
    }

    [Fact]
    public void OvenBakesTwiceThenTheCupcakeUnlocksLevel2()
    {
        ToOven();
        Play("wait 4");
        // The batter fill reaches 1 after 4 s; the assert compares to two decimal places.
        Assert.Equal(1f, Get<Image>("cakeInBowl").fillAmount, 2);
        Play("click Oven OnButton\nwait 2.1");
        Assert.Equal("hotOvenInside", Get<Image>("ovenInside").sprite.name);
        Play("click Oven CloseDoorClick\ndrag tray ovenShelf");
        Assert.True(Shown("cakeInsideOven") && !Shown("tray"));
        // In the second bake, with the cake inside, the smiley is happy at 1.1 s and turns sad one
        // second later.
        Play("click Oven OpenDoorClick\nclick Oven OnButton\nwait 1.1");
        Assert.Equal("happy", Get<Image>("smily").sprite.name);
        Play("wait 1");
        Assert.Equal("sad", Get<Image>("smily").sprite.name);
        Play("click Oven NextButton");
        Assert.Equal(GameManager.GameState.CupcakeScene, Game.currentState);

        Play("click CakeBakeDecoration LevelCompleteBtnCallBack");
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
        Assert.Equal("False", Game.gameStats.IsLevel2locked);
        Assert.True(Game.firstLevelComplete);
    }

    [Fact]
    public void OvenDoorAndSecondBakeWaitForTheirTurn()
    {
        ToOven();
        Play("click Oven CloseDoorClick");
        Assert.True(Shown("closeDoor"));
        // A second bake without the tray on the shelf does not bring the next button; the door can
        // still be closed and opened again.
        Play("click Oven OnButton\nwait 2.1\nclick Oven OpenDoorClick\nclick Oven OnButton\nwait 2.1");
        Assert.False(Shown("nextButton"));
        Play("click Oven CloseDoorClick\nclick Oven OpenDoorClick");
        Assert.True(Shown("openDoor"));
        // Only after the tray is placed does a bake bring the next button.
        Play("drag tray ovenShelf\nclick Oven OpenDoorClick\nclick Oven OnButton\nwait 2.1");
        Assert.True(Shown("nextButton"));
    }
}

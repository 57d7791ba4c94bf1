/*
 * Plays level 4 through scripted drags, clicks and waits: the lift dialogue, sorting clothes into
 * baskets, loading the machine, pouring detergent, pulling the wire, and then the chat that
 * unlocks level 5 and opens the map. ToWashing, Load and ToChat each build on the one before, so a
 * test can start at any stage. Shown, Count and Hand read the scene between Play steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using State = GameManager.GameState;

public class WashingTests : GameTest
{
    /// <summary>
    /// Red clothes go to RedBasket and white ones to BlueBasket, then half a second passes.
    /// </summary>
    const string AllClothes = "drag redShirt RedBasket\ndrag redSock RedBasket\ndrag whiteShirt BlueBasket\ndrag whiteTowel BlueBasket\nwait 0.5";

    /// <summary>Level 4 once its lift dialogue has popped.</summary>
    void ToWashing()
    {
        ToLevel(4);
        // 15 s outlasts the lift dialogue, which hands back to the washing scene at about 14.2 s.
        Play("wait 15");
    }

    /// <summary>The coloured clothes loaded into the machine.</summary>
    void Load()
    {
        ToWashing();
        Play(AllClothes + "\nclick WashingMachineScene DoorBtnCallBack\ndrag RedBasket washingMachine");
    }

    void ToChat()
    {
        Load();
        Play("drag PinkDetergent\nwait 4\nclick WashingMachineScene WireBtnCallBack\nwait 5");
    }

    /// <summary>
    /// Counts which of message0 to message(n-1) are shown; for example, n = 6 checks suffixes 0 to
    /// 5.
    /// </summary>
    static int Count(string message, int n) => Enumerable.Range(0, n).Count(i => Shown(message + i));

    [Fact]
    public void WashingLoadsTheMachineThenUnlocksLevel5AndOpensTheChat()
    {
        ToWashing();
        // Locking the flag first lets the final check show that this run cleared it.
        Game.gameStats.IsLevel5locked = "True";
        // With the door still shut, the basket is not taken.
        Play(AllClothes + "\ndrag RedBasket washingMachine");
        Assert.False(Shown("washingMachineClothesBlue"));
        Play("click WashingMachineScene DoorBtnCallBack");
        Assert.True(Shown("redShirtInBasket") && Shown("whiteTowelInBasket") && Shown("doorOpen"));
        Play("drag RedBasket washingMachine");
        Assert.True(Shown("washingMachineClothesBlue") && Shown("doorClose"));
        Play("drag PinkDetergent\nwait 4\nclick WashingMachineScene WireBtnCallBack\nwait 5");
        Assert.Equal("False", Game.gameStats.IsLevel5locked);
        Assert.Equal(State.Chating, Game.currentState);
    }

    [Fact]
    public void ChatShowsAMessageEveryFourSecondsThenOpensTheMap()
    {
        ToChat();
        Play("wait 2");
        // One message appears at 2 s and one more every 4 s, so each pass expects i shown.
        for (int i = 1; i < 6; i++)
        {
            Assert.Equal(i, Count("washingMessage", 6));
            Play("wait 4");
        }
        Assert.Equal(6, Count("washingMessage", 6));
        Assert.Equal(100, Get<RectTransform>("washingMessage4").anchoredPosition.y);
        Assert.Equal(Vector3.one, Get<RectTransform>("washingMessage5").localScale);
        // The last message came at 22 s, and the map opens between 0.8 s and 1.2 s after it.
        Play("wait 0.8");
        Assert.Equal(State.Chating, Game.currentState);
        Play("wait 0.4");
        Assert.Equal(State.MapScene, Game.currentState);
    }

    [Fact]
    public void BasketsGoInOnlyOnceAllClothesAreIn()
    {
        ToWashing();
        // The door is open here, but while the towel is still out the basket is refused.
        Play("click WashingMachineScene DoorBtnCallBack\ndrag redShirt RedBasket\ndrag redSock RedBasket\ndrag whiteShirt BlueBasket\nwait 0.5\ndrag RedBasket washingMachine");
        Assert.False(Shown("washingMachineClothesBlue"));
        Play("drag whiteTowel BlueBasket\nwait 0.5\ndrag RedBasket washingMachine");
        Assert.True(Shown("washingMachineClothesBlue"));
    }

    [Fact]
    public void OnlyTheMatchingDetergentPours()
    {
        Load();
        // The wrong detergent shows putDetergent but never brings up the hand. The pink one shows
        // its powder by 2.5 s and the hand by 4 s.
        Play("drag BlueDetergent\nwait 4");
        Assert.True(Shown("putDetergent"));
        Assert.False(Shown("machineOnHand"));
        Play("drag PinkDetergent\nwait 2.5");
        Assert.True(Shown("PinkDetergentPowder"));
        Play("wait 1.5");
        Assert.True(Shown("machineOnHand"));
    }

    [Fact]
    public void WireDoesNothingBeforeTheDetergentIsPoured()
    {
        Load();
        // A wire click before any detergent does nothing, and so does one right after the drag,
        // before the 4 s pour ends.
        string said = Play("click WashingMachineScene WireBtnCallBack\ndrag PinkDetergent\nclick WashingMachineScene WireBtnCallBack\nwait 6");
        Assert.DoesNotContain("machineSound", said);
        Assert.Equal(State.WashingMachineScene, Game.currentState);
        Assert.Contains("machineSound", Play("click WashingMachineScene WireBtnCallBack"));
    }

    /// <summary>For each message, 2 s after it: b if the bell rang, then the hand up (^) or down (v).</summary>
    string Hand(int messages)
    {
        return string.Join(" ", Enumerable.Range(0, messages).Select(i =>
        {
            string said = Play(i == 0 ? "wait 2" : "wait 4");
            // A hand angle above 15 degrees is read as raised.
            float z = Get<ChattingController>("ChattingController").hand.transform.eulerAngles.z;
            return (said.Contains("mobileBell") ? "b" : "") + (z > 15 ? "^" : "v");
        }));
    }

    [Fact]
    public void ChatPicksItsMessagesByThePreviousStateAndLowersTheHandOnItsCounts()
    {
        ToChat();
        Assert.Equal("v b^ v b^ v bv", Hand(6));
        Assert.Equal(0, Count("movieMessage", 9));
        // By now the chat has handed over to the map, so pushing Chating again runs after a
        // different state and shows the nine movie messages instead.
        Play("wait 3");
        MenuManager.Instance.PushMenu(State.Chating);
        Assert.Equal("b^ v b^ b^ b^ v b^ b^ v", Hand(9));
        Assert.Equal(9, Count("movieMessage", 9));
        Assert.Equal(0, Count("washingMessage", 6));
    }

    [Fact]
    public void LiftDialoguePlaysOverTheSceneThenPopsBackToIt()
    {
        ToLevel(4);
        Assert.Equal(State.TalkingScene, Game.currentState);
        Play("wait 2.1");
        Assert.True(Shown("liftBoyPopupLine1") && Shown("WashingMachineScene"));
        Assert.Contains("washingGirlDialogue2", Play("wait 11.9"));
        Assert.Equal(State.TalkingScene, Game.currentState);
        // The dialogue still holds the state at 14.0 s, then pops back by 14.2 s and hides
        // TalkingScene.
        Play("wait 0.2");
        Assert.Equal(State.WashingMachineScene, Game.currentState);
        Assert.False(Shown("TalkingScene"));
    }
}

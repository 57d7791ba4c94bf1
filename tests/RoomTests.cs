/*
 * Plays level 2, the room-cleaning scene, reached by completing level 1. Ten items go to their
 * drawers, the trash and their colliders, and the cup is the eleventh that enables the clock.
 * Eight distinct parts then repair the clock in a mini game. The gift after completion unlocks
 * level 3. The opening dialogue in the talking scene is checked as well.
 */
using UnityEngine.UI;
using Xunit;

public class RoomTests : GameTest
{
    /// <summary>
    /// Each item is dragged onto its own collider, followed by one second for the drops to settle.
    /// </summary>
    const string TenItems = "drag Shirt DrawerCollider\ndrag Socks DrawerCollider\ndrag Cap DrawerCollider\n"
        + "drag Shoes Drawer2Collider\ndrag Book Drawer2Collider\ndrag Paper TrashCollider\n"
        + "drag Can TrashCollider\ndrag Wrapper TrashCollider\ndrag RemoteControl RemoteCollider\n"
        + "drag Ball BallCollider\nwait 1";

    /// <summary>Level 2, as level 1 leaves it (level 3 still locked), with its start popup closed.</summary>
    void ToRoom(float wait = 22)
    {
        // The default wait of 22 s outlasts the opening dialogue, which returns to the room
        // between 20.6 s and 20.9 s in the dialogue test.
        CompleteLevel1();
        Play("click MapScreen Level2BtnCallBack\nwait 6\nclick RoomCleaningScene StartPopupCrossBtnCallBack\nwait " + wait);
    }

    static string Parts(params int[] ids)
    {
        // Turns ids into one click per part, e.g. Parts(0, 1) gives two click lines ending in 0
        // and 1.
        return string.Join("\n", System.Array.ConvertAll(ids, i => "click RoomCleaningScene MiniGamesItemsCallBack " + i));
    }

    [Fact]
    public void CleaningTheRoomAndRepairingTheClockUnlocksLevel3()
    {
        ToRoom();
        Play(TenItems + "\ndrag Cup CupCollider\nwait 1\nclick RoomCleaningScene ClockBtnCallBack\n"
            + Parts(0, 1, 2, 3, 4, 5, 6, 7) + "\nwait 3\nclick RoomCleaningScene LevelCompleteBtnCallBack");
        Assert.True(Shown("giftPopUp"));
        // The gift prints its opening sound; level 3 stays locked after 4.9 s and is unlocked 0.2
        // s later.
        Assert.Contains("giftOpeningSound", Play("click RoomCleaningScene GiftButtonClicked\nwait 4.9"));
        Assert.Equal("True", Game.gameStats.IsLevel3locked);
        Play("wait 0.2");
        Assert.Equal("False", Game.gameStats.IsLevel3locked);
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
        Assert.True(Game.secondLevelComplete);
    }

    [Fact]
    public void OnlyTheEleventhPlacedItemEnablesTheClock()
    {
        ToRoom();
        // A wrong place does not count.
        Play(TenItems + "\ndrag Cup BallCollider\nwait 1");
        Assert.False(Get<Button>("clockButton").enabled);
        Assert.False(Shown("clockHint"));
        Assert.True(Shown("Cup"));
        Play("drag Cup CupCollider\nwait 1");
        Assert.True(Get<Button>("clockButton").enabled);
        Assert.True(Shown("clockHint"));
        // Placing the cup turns on the image of its collider and hides the cup.
        Assert.True(Get<Image>("CupCollider").enabled);
        Assert.False(Shown("Cup"));
    }

    [Fact]
    public void PartsFiveToSevenMergeAndEightDistinctPartsRepairTheClock()
    {
        ToRoom();
        Play(TenItems + "\ndrag Cup CupCollider\nwait 1\nclick RoomCleaningScene ClockBtnCallBack\n"
            + Parts(0, 1, 2, 3, 4, 5, 6));
        // After parts 0 to 6, part 6 shows on the clock but the merged part 8 does not.
        Assert.True(Shown("clockPart6"));
        Assert.False(Shown("clockPart8"));
        // Parts already in place do not count again.
        Play(Parts(0, 6, 0) + "\nwait 3");
        Assert.True(Shown("miniGame"));
        // Part 7, the eighth distinct part, merges parts 5 to 7 into clockPart8.
        Play(Parts(7));
        Assert.False(Shown("clockPart5") || Shown("clockPart6") || Shown("clockPart7"));
        Assert.True(Shown("clockPart8"));
        // The mini game closes between 1.9 s and 2.9 s after the last part, then shows the
        // level-complete button and the repaired clock.
        Play("wait 1.9");
        Assert.True(Shown("miniGame"));
        Play("wait 1");
        Assert.False(Shown("miniGame"));
        Assert.True(Shown("levelCompleteBtn"));
        Assert.Equal("repairedClock", Get<Image>("clock").sprite.name);
    }

    [Fact]
    public void RoomDialogueEndsWithTheStartingArrowAndReturnsToTheRoom()
    {
        // A wait of 0 stops right after the popup closes, while the dialogue is still running.
        ToRoom(0);
        Assert.Equal(GameManager.GameState.TalkingScene, Game.currentState);
        // The girl's first line plays within 2.1 s, with no lift animators and no backdrop sprite.
        Assert.Contains("roomCleanGirlDialogue1", Play("wait 2.1"));
        Assert.True(Shown("girlRoom") && Shown("boyRoom") && Shown("girlPopupLine1"));
        Assert.False(Shown("liftGirlAnimator") || Shown("liftBoyAnimator"));
        Assert.Null(Get<Image>("backdrop").sprite);
        Assert.Contains("roomCleanBoyDialogue2", Play("wait 18.5"));
        Assert.False(Shown("startingArrow"));
        Assert.Equal(GameManager.GameState.TalkingScene, Game.currentState);
        // The dialogue ends between 20.6 s and 20.9 s: the arrow appears, the talking scene is
        // gone and the state is back in the room.
        Play("wait 0.3");
        Assert.True(Shown("startingArrow"));
        Assert.False(Shown("TalkingScene"));
        Assert.Equal(GameManager.GameState.RoomCleaningScene, Game.currentState);
    }
}

/*
 * Plays level 5, the cinema, through scripted clicks, taps, drags and waits, then checks which
 * named objects are shown. Each test opens the level with every level bought and passes its start
 * lock and popup. Five tasks (popcorn, drink, ice cream, the stick and the glasses puzzle) gate
 * the level-complete button. The tests also cover the gift that unlocks level 6 after a delay, the
 * snoring sound and the rewarded-video lock on a sub-item.
 */
using UnityEngine;
using Xunit;

public class CinemaTests : GameTest
{
    /// <summary>
    /// Picks sub-item 0 in each of the three snack sidebars, which covers three of the five tasks
    /// without touching the stick or the glasses.
    /// </summary>
    const string Snacks = "click CinemaScene SubSideBarPopcornBtnCallBack 0\nclick CinemaScene SubSideBarDrinkBtnCallBack 0\nclick CinemaScene SubSideBarIceCreamBtnCallBack 0";
    /// <summary>
    /// Blue opens the glasses puzzle and places both blue parts; Red has no glasses click, so it
    /// only works after Blue has opened the puzzle.
    /// </summary>
    const string Blue = "click CinemaScene GlassesBtnCallBack\ndrag Part1 blueBase1\ndrag Part3 blueBase2";
    const string Red = "drag Part2 redBase1\ndrag Part4 redBase2";

    /// <summary>Opens level 5 and passes its start lock and popup.</summary>
    void OpenCinema()
    {
        ToLevel(5);
        Play("click CinemaScene StartlockbtnCallBack\nwait 1\nclick CinemaScene StartPopupCrossBtnCallBack");
    }

    [Fact]
    public void CinemaFromTheStartLockToTheGiftUnlocksLevel6AndTheMovieChat()
    {
        OpenCinema();
        // ToLevel buys every level; a player coming from level 4 still has level 6 locked.
        Game.gameStats.IsLevel6locked = "True";
        Assert.False(Shown("lockBtn"));
        // All four kernels are tapped, and 1.1 s is long enough for the popcorn game to close, as
        // the next assert checks.
        Play("click CinemaScene PopcornBtnCallBack\ntap corn0\ntap corn1\ntap corn2\ntap corn3\nwait 1.1");
        Assert.False(Shown("popcornMiniGame"));
        Play("click CinemaScene SubSideBarPopcornBtnCallBack 0");
        Play("click CinemaScene DrinkBtnCallBack\nclick CinemaScene SubSideBarDrinkBtnCallBack 0");
        Play("click CinemaScene IceCreamBtnCallBack\nclick CinemaScene SubSideBarIceCreamBtnCallBack 0");
        Play("click CinemaScene StickBtnCallBack\nwait 1\nclick CinemaScene OnStickSmashed");
        Assert.False(Shown("babaGeSleeping"));
        Play(Blue + "\n" + Red + "\nwait 3.5");
        Assert.True(Shown("girlGlasses"));
        Assert.True(Shown("levelCompleteBtn"));

        // The unlock lands between 4.9 s and 5.0 s after the gift click: still locked after 4.9 s,
        // unlocked after 0.1 s more.
        Play("click CinemaScene LevelCompleteBtnCallBack\nclick CinemaScene GiftButtonClicked\nwait 4.9");
        Assert.Equal("True", Game.gameStats.IsLevel6locked);
        Play("wait 0.1");
        Assert.Equal("False", Game.gameStats.IsLevel6locked);
        Assert.Equal(GameManager.GameState.Chating, Game.currentState);
        Assert.True(Shown("movieMessage0"));
    }

    [Fact]
    public void LevelCompleteShowsOnlyWhenAllFiveAreDone()
    {
        OpenCinema();
        // Finishes every task but the stick, so the button must stay hidden until the stick click.
        Play(Blue + "\n" + Red + "\nwait 3.5\n" + Snacks);
        Assert.False(Shown("levelCompleteBtn"));
        Play("click CinemaScene StickBtnCallBack");
        Assert.True(Shown("levelCompleteBtn"));
    }

    [Fact]
    public void OneFinishedSideSwapsItsBasesAndBothCloseThePuzzle()
    {
        OpenCinema();
        // After 3.5 s only the blue side is done: its bases give way to the blue glass, while the
        // red side and the puzzle stay open.
        Play(Blue + "\nwait 3.5");
        Assert.False(Shown("blueBase1") || Shown("blueBase2"));
        Assert.True(Shown("blueGlass"));
        Assert.True(Shown("redBase1") && !Shown("redGlass"));
        Assert.True(Shown("glassesMiniGame"));
        Assert.False(Shown("girlGlasses"));

        // The red glass shows within 0.3 s; the puzzle closes and both children wear glasses
        // within 3 s more.
        Play(Red + "\nwait 0.3");
        Assert.True(Shown("redGlass"));
        Play("wait 3");
        Assert.False(Shown("glassesMiniGame"));
        Assert.True(Shown("girlGlasses") && Shown("boyGlasses"));
    }

    /// <summary>
    /// Split gives one more piece than there are matches, so two "plays snoringSound" lines give
    /// three pieces, and the count is 2.
    /// </summary>
    static int Snores(string output) => output.Split("plays snoringSound").Length - 1;

    [Fact]
    public void PopcornGameClosesOnlyAfterEveryKernelIsTapped()
    {
        OpenCinema();
        // The snoring plays once, not again each frame; the open game stops it.
        SoundManager.Instance.snoringOneShot.clip = SoundManager.Instance.snoringSound;
        Assert.Equal(1, Snores(Play("wait 0.1")));
        Play("click CinemaScene PopcornBtnCallBack\ntap corn0\ntap corn0");
        // A popped kernel that falls into the Bar is removed; the game still waits for the rest.
        Engine.Touch(Find("corn0"), Find("Bar"), "OnTriggerEnter2D");
        // corn0 was tapped twice and then touched the Bar; two seconds later it is gone, but the
        // game stays open because corn3 has not been tapped yet.
        Play("wait 0.3\ntap corn1\ntap corn2\nwait 2");
        Assert.False(Shown("corn0"));
        Assert.True(Shown("popcornMiniGame"));
        // The game closes between 0.9 s and 1.0 s after the last tap; after that, snoring plays
        // once or twice over the next two 0.1 s steps.
        Play("tap corn3\nwait 0.9");
        Assert.True(Shown("popcornMiniGame"));
        string closing = Play("wait 0.1");
        Assert.False(Shown("popcornMiniGame"));
        Assert.InRange(Snores(closing + Play("wait 0.1")), 1, 2);
    }

    [Fact]
    public void LockedSubItemLosesItsLockAfterTheRewardedVideo()
    {
        OpenCinema();
        Play("click CinemaScene DrinkBtnCallBack");
        Assert.True(Shown("drinkLock1"));
        // Clicking the lock prints the rewarded-video line, and the lock is gone right afterwards.
        Assert.Contains("[ad] rewarded video", Play("click CinemaScene SubItemLock drinkLock1"));
        Assert.False(Shown("drinkLock1"));
    }
}

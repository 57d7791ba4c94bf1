/*
 * Plays levels 3 (jogging) and 6 (date) of the DressUp scene through scripted clicks, drags and
 * waits. Each test starts with ToLevel, so every level is bought first. The tests cover the start
 * popups and their texts, and dragging a garment onto the girl to open its sidebar. They also
 * cover the five picks and three makeup picks that gate completion, and the gift-driven unlock.
 * Finally they cover the heart mini game's timer, the end scene and the rewarded-video locks on
 * sub-items.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DressUpTests : GameTest
{
    /// <summary>
    /// Ends in a newline so the next command can be appended straight after it.
    /// </summary>
    const string Picks = "click DressUp OnHairButtonClicked 1\nclick DressUp OnDressButtonClicked 0\nclick DressUp OnShoesButtonClicked 0\n";
    /// <summary>
    /// Picks blush 1, eyeshade 1 and lipstick 2; the reset test shows that all three picks are
    /// needed before makeupComplete shows.
    /// </summary>
    const string MakeUp = "click DressUp OnMakeUpButtonClicked\nclick DressUp BlushButtonClicked 1\nclick DressUp EyeshadeButtonClicked 1\nclick DressUp LipStickButtonClicked 2";

    [Fact]
    public void JoggingDressUpUnlocksLevel4AndReturnsToTheMap()
    {
        ToLevel(3);
        // ToLevel unlocked every level, so level 4 is locked again here to make the gift's unlock
        // visible.
        Game.gameStats.IsLevel4locked = "True";
        Play("wait 2.5");
        // After 2.5 s the start popup has slid to y 0 and shows the jogging text.
        Assert.Equal(0f, Get<RectTransform>("startPopup").anchoredPosition.y);
        Assert.Equal("Time for a jog! Drag each item onto her.", Get<Text>("startPopupText").text);
        Play("click DressUp StartPopupCrossBtnCallBack\ndrag top girl");
        Assert.True(Shown("sideBar0"));
        Play(Picks + "click DressUp OnBowButtonClickedInHand 0\n" + MakeUp + "\nwait 1");
        Assert.Equal(Vector3.one, Get<RectTransform>("makeupScene").localScale);
        Assert.True(Shown("makeupComplete"));
        Play("click DressUp MakeUpComplete\nclick DressUp TakListButtonClicked");
        // Sprite names follow the picked index: hair button 1 gives hair1, and lipstick 2 gives
        // lipstick2.
        Assert.Equal("hair1", Get<Image>("hairOnGirl").sprite.name);
        Assert.Equal("lipstick2", Get<Image>("mainGirlLips").sprite.name);
        Assert.True(Shown("bagTick") && Shown("makeupTick") && Shown("levelCompleteButton"));
        // The unlock lands between 4.9 s and 5.1 s after the gift click, and the interstitial is
        // printed on the way.
        Assert.Contains("[ad] interstitial", Play("click DressUp StartNextScene\nclick DressUp GiftButtonClicked\nwait 4.9"));
        Assert.Equal("True", Game.gameStats.IsLevel4locked);
        Play("wait 0.2");
        Assert.Equal("False", Game.gameStats.IsLevel4locked);
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
    }

    [Fact]
    public void DateDressUpEndsOnTheEndSceneThenGoesHome()
    {
        ToLevel(6);
        Play("wait 2");
        // Level 6 opens behind a start lock, and its popup text stays empty until the lock is
        // clicked.
        Assert.True(Shown("startlockBtn") && string.IsNullOrEmpty(Get<Text>("startPopupText").text));
        Play("click DressUp StartBtnlockCallBack\nwait 3");
        Assert.Equal("Tonight is the date! Dress her up.", Get<Text>("startPopupText").text);
        // Dropping the Dress on the shoes sends it back to where it started, while bags dropped on
        // the girl open sideBar3.
        Vector3 start = Find("Dress").transform.localPosition;
        Play("click DressUp StartPopupCrossBtnCallBack\ndrag Dress shoes\ndrag bags girl");
        Assert.Equal(start, Find("Dress").transform.localPosition);
        Assert.True(Shown("sideBar3"));
        // A 10.1 s wait is past the heart game's timer, which reads "0" at 9.8 s in the timer
        // test.
        Play(Picks + "click DressUp OnBagButtonClickedInHand 0\n" + MakeUp + "\nclick DressUp MakeUpComplete\nclick DressUp MiniGameClicked\nwait 10.1");
        Assert.False(Shown("heartMiniGame"));
        Play("click DressUp StartNextScene\nclick DressUp GiftButtonClicked\nwait 7");
        // The end text is set within 7 s, but blackBG only appears within the next 8.2 s.
        Assert.Equal("And so their story began.", Get<Text>("endText").text);
        Assert.False(Shown("blackBG"));
        Play("wait 8.2");
        Assert.True(Shown("blackBG"));
        Play("click DressUp HomeBtnCallBack");
        Assert.Equal(GameManager.GameState.MainMenu, Game.currentState);
    }

    [Fact]
    public void SubItemLockOpensOnlyAfterARewardedVideo()
    {
        ToLevel(3);
        Play("click DressUp StartPopupCrossBtnCallBack\ndrag top girl");
        // Closing the store and moving to the next scene prints an interstitial; the hair lock
        // stays until its own rewarded video is watched.
        Assert.Contains("[ad] interstitial", Play("click DressUp WatchRewardedVideo\nclick Store CrossBtnCallBack\nwait 1\nclick DressUp StartNextScene"));
        Assert.True(Shown("hairLock1"));
        Assert.Contains("[ad] rewarded video", Play("click DressUp SubItemLock hairLock1"));
        Assert.False(Shown("hairLock1"));
    }

    [Fact]
    public void LevelCompleteShowsOnlyOnceAllFiveAreDone()
    {
        string[] picks = { "OnHairButtonClicked", "OnDressButtonClicked", "OnShoesButtonClicked", "OnBagButtonClickedInHand", "OnHeadBandButtonClicked" };
        ToLevel(3);
        // Each pass restarts the level and makes four of the five picks, leaving out a different
        // one each time; the button appears only once the missing pick is made, so every pick is
        // required.
        foreach (string missing in picks)
        {
            Play("click DressUp Restart");
            foreach (string pick in picks)
            {
                if (pick != missing)
                    Play("click DressUp " + pick + " 0");
            }
            Assert.False(Shown("levelCompleteButton"));
            Play("click DressUp " + missing + " 0");
            Assert.True(Shown("levelCompleteButton"));
        }
    }

    [Fact]
    public void ResetClearsTheMakeUpUntilAllThreeArePickedAgain()
    {
        ToLevel(3);
        Play(MakeUp);
        Assert.True(Shown("makeupComplete"));
        Play("click DressUp ResetButtonClicked");
        // Reset hides both the completion marker and the blush already put on the girl.
        Assert.False(Shown("makeupComplete") || Shown("blushOnGirl"));
        Play("click DressUp BlushButtonClicked 0\nclick DressUp EyeshadeButtonClicked 0");
        Assert.False(Shown("makeupComplete"));
        Play("click DressUp LipStickButtonClicked 0");
        Assert.True(Shown("makeupComplete"));
    }

    [Fact]
    public void HeartMiniGameClosesWhenItsTimeRunsOut()
    {
        ToLevel(6);
        Play("click DressUp MiniGameClicked\nwait 9.8");
        // After 9.8 s the timer text reads "0", and the game closes within 0.3 s more.
        Assert.Equal("0", Get<Text>("gameTimeText").text);
        Play("wait 0.3");
        Assert.False(Shown("heartMiniGame"));
    }

    [Fact]
    public void DroppedGarmentOpensItsSideBarAndStopsDragging()
    {
        ToLevel(3);
        Play("click DressUp StartPopupCrossBtnCallBack");
        // A garment's index is the number of the sidebar it should open; the empty string keeps
        // index 3 free and is skipped.
        string[] garments = { "top", "tights", "shoes", "", "head band", "bow" };
        for (int i = 0; i < 6; i++)
        {
            if (garments[i] == "")
                continue;
            Vector3 start = Find(garments[i]).transform.localPosition;
            Play("drag \"" + garments[i] + "\" girl");
            // A dropped garment returns to where it started.
            Assert.Equal(start, Find(garments[i]).transform.localPosition);
            for (int bar = 0; bar < 6; bar++)
                Assert.Equal(bar == i, Shown("sideBar" + bar));
            // The dropped garment's InteractableItem is disabled, so it cannot be dragged again.
            Assert.False(Get<InteractableItem>(garments[i]).enabled);
        }
        // After item 5 is completed and the bow is dragged once more, the main side menu sits at x
        // 0.
        Play("click DressUp CompleteItem 5\nwait 1.1\ndrag bow girl\nwait 1.1");
        Assert.Equal(0f, Get<RectTransform>("sideMenuMain").anchoredPosition.x);
    }
}

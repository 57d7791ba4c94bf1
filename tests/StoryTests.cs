/*
 * Drives the story screen with scripted waits and skip clicks, checking its letter-by-letter
 * typing, page timing, skip button and the switch from MainMenu to MapScene.
 */
using Xunit;

public class StoryTests : GameTest
{
    [Fact]
    public void StoryTypesItsPagesThenOpensTheMap()
    {
        // Right after opening, only the first letter of page one has been typed.
        Assert.Equal("O", Get<UnityEngine.UI.Text>("storyTextLabel").text);
        Play("wait 2");
        Assert.Equal("Our new neighbour moved in today.", Get<UnityEngine.UI.Text>("storyTextLabel").text);
        Assert.Contains("story2", Play("wait 4"));
        Assert.Contains("story3", Play("wait 5.5"));
        // Total time is now 17.9 s, and the map opens within the next 0.2 s.
        Play("wait 6.4");
        Assert.Equal(GameManager.GameState.MainMenu, Game.currentState);
        Play("wait 0.2");
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
    }

    [Fact]
    public void SkipCancelsThePageTimerAndTypingRestarts()
    {
        // A skip at 0.5 s changes the page, and typing starts over from its first letter.
        Play("wait 0.5\nclick StoryLineScreen SkipBtnCallBack");
        Assert.Equal("S", Get<UnityEngine.UI.Text>("storyTextLabel").text);
        string timed = Play("wait 5.6");
        Assert.DoesNotContain("story2", timed);
        Assert.Contains("story3", timed);
        Play("click StoryLineScreen SkipBtnCallBack");
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
    }

    [Fact]
    public void SkippingIntoTheLastPageWaitsLonger()
    {
        // Two skips reach the last page at once, and its timer ends after 7.4 s but before 7.5 s.
        Play("click StoryLineScreen SkipBtnCallBack\nclick StoryLineScreen SkipBtnCallBack\nwait 7.4");
        Assert.Equal(GameManager.GameState.MainMenu, Game.currentState);
        Play("wait 0.1");
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
    }
}

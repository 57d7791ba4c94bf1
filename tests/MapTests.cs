/*
 * Checks the level map: lock images after level 1, the roughly 5 s load before a level opens, and
 * the store opening over the map for a locked level. It also checks where the background starts
 * for the last played level and which scroll plays for completed levels.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    [Fact]
    public void MapMarksUnlockedLevelsAndOpensThemAfterLoading()
    {
        CompleteLevel1();
        // After level 1, level 2 shows the unlocked image and level 3 the locked one.
        Assert.Equal("unlockedImage", Find("level2Lock").GetComponent<Image>().sprite.name);
        Assert.Equal("lockedImage", Find("level3Lock").GetComponent<Image>().sprite.name);

        Play("click MapScreen Level2BtnCallBack");
        Assert.True(Shown("loadingScene"));
        // The level opens between 4.9 s and 5.0 s after the click; until then the state stays on
        // the map.
        Play("wait 4.9");
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
        Play("wait 0.1");
        Assert.Equal(GameManager.GameState.RoomCleaningScene, Game.currentState);
    }

    [Fact]
    public void LockedLevelOpensTheStoreOverTheMap()
    {
        ToMap();
        Play("click MapScreen Level2BtnCallBack");
        Assert.Equal(GameManager.GameState.Store, Game.currentState);
        Assert.False(Shown("loadingScene"));
        Assert.True(Shown("MapScreen"));
        Assert.Equal(2, Game.lastPlayedLevel);
    }

    static void OpenMap()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.MapScene);
    }

    [Fact]
    public void BackgroundStartsAtTheSectionOfTheLastPlayedLevel()
    {
        // Level 2 starts at y 2225, level 4 at 1023 and level 5 at 0, while level 0 also gives
        // 2225.
        foreach (var (level, y) in new[] { (2, 2225f), (4, 1023f), (5, 0f), (0, 2225f) })
        {
            Game.lastPlayedLevel = level;
            OpenMap();
            Play("wait 0.02");
            Assert.Equal(y, Find("bg").transform.localPosition.y);
        }
    }

    [Fact]
    public void OnlyTheFirstCompletedLevelsScrollPlays()
    {
        Game.fifthLevelComplete = true;
        OpenMap();
        Play("wait 1.1");
        Assert.Equal(-400f, Find("mapScroll").GetComponent<RectTransform>().anchoredPosition.y);

        // With the second and the fifth flags both set, the scroll stops at -200, not at the fifth
        // level's -400.
        Game.secondLevelComplete = true;
        OpenMap();
        Play("wait 1.1");
        Assert.Equal(-200f, Find("mapScroll").GetComponent<RectTransform>().anchoredPosition.y);
    }
}

/*
 * Checks the in-level menu. Its button slides soundBtn, homeBtn and restartBtn out and back.
 * Restart replaces the scene's instance, and home returns to the map. The sound button mutes all
 * three audio sources and records the choice in gameStats. The store opens over the map on the
 * canvas, and a level replaces both.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuButtonOpensAndClosesItsItems()
    {
        ToLevel(1);
        string open = Play("click Mixer OnMenuButtonClicked\nwait 1\nshow");
        // When open, the items sit at y -300, -100 and -200; when closed, the listing prints no
        // position for them.
        Assert.Contains("  soundBtn [soundOn] at (0, -300, 0)\n  homeBtn at (0, -100, 0)\n  restartBtn at (0, -200, 0)\n", open);
        string closed = Play("click Mixer OnMenuButtonClicked\nwait 1\nshow");
        Assert.Contains("  soundBtn [soundOn]\n  homeBtn\n  restartBtn\n", closed);
    }

    [Fact]
    public void HomeOpensTheMapAndRestartReopensTheLevel()
    {
        ToLevel(1);
        Mixer first = Mixer.Instance;
        Play("click Mixer Restart\nwait 0.1");
        Assert.Equal(GameManager.GameState.Mixer, Game.currentState);
        // The old instance compares equal to null once replaced, and a new one is set.
        Assert.True(first == null && Mixer.Instance != null);

        Play("click Mixer NextScene\nwait 0.1");
        Oven oven = Oven.Instance;
        Play("click Oven Restart\nwait 0.1");
        Assert.Equal(GameManager.GameState.Oven, Game.currentState);
        Assert.True(oven == null && Oven.Instance != null);
        Play("click Oven HomeBtnCallBack");
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
    }

    [Fact]
    public void SoundButtonMutesAllSourcesAndRecordsIt()
    {
        ToLevel(1);
        AudioSource[] sources = { SoundManager.Instance.BGM, SoundManager.Instance.oneshot, SoundManager.Instance.snoringOneShot };
        // Sound can be toggled while the start popup is still open; the output then contains
        // "(muted)".
        Assert.Contains("(muted)", Play("click Mixer SoundBtnCallBack\nclick Mixer StartPopupCrossBtnCallBack"));
        Assert.All(sources, s => Assert.True(s.mute));
        Assert.Equal("False", Game.gameStats.IsSoundOn);
        Assert.Equal("soundOff", Mixer.Instance.soundBtn.sprite.name);

        Play("click Mixer SoundBtnCallBack");
        Assert.All(sources, s => Assert.False(s.mute));
        Assert.Equal("True", Game.gameStats.IsSoundOn);
    }

    [Fact]
    public void StoreOpensOverTheMenuAndLevelsReplaceIt()
    {
        ToMap();
        GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");
        Play("click MapScreen Level2BtnCallBack");
        // The store is added as a second canvas child on top of the map, and previousState records
        // the map.
        Assert.Equal(2, canvas.transform.childCount);
        Assert.Equal(GameManager.GameState.MapScene, Game.previousState);

        MenuManager.Instance.PopMenu();
        Play("wait 0.02");
        Assert.Equal(GameManager.GameState.MapScene, Game.currentState);
        // Popping the store leaves the map clone as the only child.
        Assert.Equal("MapScreen(Clone)", canvas.transform.GetChild(0).name);
        Assert.Equal(1, canvas.transform.childCount);

        Play("click MapScreen Level1BtnCallBack\nwait 5.1");
        // Opening a level replaces the map clone, so there is still one child.
        Assert.Equal("Mixer(Clone)", canvas.transform.GetChild(0).name);
        Assert.Equal(1, canvas.transform.childCount);
    }
}

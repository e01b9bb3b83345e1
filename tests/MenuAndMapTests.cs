/*
 * Drives the main menu and the level map through a scripted engine, then checks their visible
 * state, their input handling and the scenes they load. The first test plays the menu intro,
 * toggles the exit panel with Escape, clicks each button and loads the map. It then rebuilds the
 * menu to check the loading screen that appears on return. The second test seeds the saved stage,
 * builds the map, checks which stages unlock and where the glow and background settle, and clicks
 * stages to load their scenes. Each test starts with Clean so no state carries over.
 */
using UnityEngine;
using Xunit;
using static Scene;
using static Scenes;

public class MenuAndMapTests
{
    [Fact]
    public void MainMenuPlaysItsIntroAnswersItsButtonsAndShowsTheLoadingScreenOnReturn()
    {
        Clean();
        (MainMenu menu, DropDownThenAnnimate intro) = BuildMenu();
        // Three seconds lets the intro finish, so the positions and scale checked below are its
        // end values; the music controller must exist by then.
        Engine.Run(3f);
        MusicControllar music = MusicControllar.Instance;
        Assert.NotNull(music);
        Assert.False(menu.LoadingScreen.activeSelf);
        Assert.True(intro.Heart.activeSelf);
        Near(1.5f, intro.transform.GetChild(0).position.y);
        Near(0.5f, intro.transform.GetChild(1).position.y);
        Near(1f, intro.transform.localScale.x);
        Transform buttons = intro.Buttons.transform;
        Near(2.37f, buttons.GetChild(0).position.x);
        Near(-2.7f, buttons.GetChild(1).position.x);
        Near(1.79f, buttons.GetChild(2).position.x);

        // Escape opens the exit panel and a second press closes it, each taking effect only after
        // a frame.
        Engine.KeyDown(KeyCode.Escape);
        Engine.Frame();
        Assert.True(menu.ExitPanel.activeSelf);
        Engine.KeyDown(KeyCode.Escape);
        Engine.Frame();
        Assert.False(menu.ExitPanel.activeSelf);

        // A click at this point hits no button, so no URL has been opened yet.
        Engine.Click(0, 5);
        Assert.Null(Application.openedURL);
        Click(buttons.GetChild(1).gameObject);
        Assert.Equal(DMAD.Instance.ShowRateUs(), Application.openedURL);
        Click(buttons.GetChild(2).gameObject);
        Assert.Equal(DMAD.Instance.ShowMoreFun(), Application.openedURL);
        // A click at this point asks the application to quit.
        Engine.Click(-4, 3);
        Assert.True(Application.quitAsked);
        Click(buttons.GetChild(0).gameObject);
        Assert.Equal("LevelSelection", Application.loadedLevelName);
        // Loading LevelSelection destroys the menu but the music controller survives, and the
        // rebuilt menu below must reuse that same instance.
        Assert.True(menu == null);
        Assert.False(music == null);

        menu = BuildMenu().menu;
        Engine.Frame();
        Assert.Same(music, MusicControllar.Instance);
        Assert.True(menu.LoadingScreen.activeSelf);
        // Cross promotion must be logged between 0.4 and 0.6 seconds after the return, and the
        // loading screen must close within about three more seconds.
        Engine.Run(0.4f);
        Assert.DoesNotContain("cross promotion", Log.ToString());
        Engine.Run(0.2f);
        Assert.Contains("cross promotion", Log.ToString());
        Engine.Run(2.5f);
        Assert.False(menu.LoadingScreen.activeSelf);
        Near(1f, menu.LoadingScreen.transform.GetChild(0).localScale.x);
    }

    [Fact]
    public void LevelMapOpensTheSavedStagesAndLoadsTheClickedOne()
    {
        Clean();
        // With saved stage 3, buttons 0 to 2 are enabled and unlocked, while button 3 stays
        // disabled and locked.
        PlayerPrefs.SetInt("GameLevel", 3);
        LevelSelection map = BuildMap();
        Engine.Run(1.1f);
        Assert.True(map.Buttons.transform.GetChild(2).GetComponent<tk2dButton>().enabled);
        Assert.False(map.Buttons.transform.GetChild(3).GetComponent<tk2dButton>().enabled);
        Assert.False(map.Locks.transform.GetChild(2).gameObject.activeSelf);
        Assert.True(map.Locks.transform.GetChild(3).gameObject.activeSelf);
        Near(-5f, map.Glow.transform.position.x);
        Near(-2.247054f, map.Background.transform.position.x);
        Near(0.7692219f, map.Background.transform.position.y);

        // Clicking a locked stage loads nothing, while child 1 loads skinCuttingScene and leaves
        // isDental false.
        Click(map.Buttons.transform.GetChild(3).gameObject);
        Assert.Equal("", Application.loadedLevelName);
        Click(map.Buttons.transform.GetChild(1).gameObject);
        Assert.Equal("skinCuttingScene", Application.loadedLevelName);
        Assert.False(GameManager.Instance.isDental);

        // Back from a finished stage 8: the glow is on stage 9.
        PlayerPrefs.SetInt("GameLevel", 9);
        GameManager.Instance.LevelId = 8;
        map = BuildMap();
        Engine.Run(1.1f);
        Near(4f, map.Glow.transform.position.x);
        Near(2.181134f, map.Background.transform.position.x);
        // Child 8 is stage 9, which loads CleaningScene and sets isDental.
        Click(map.Buttons.transform.GetChild(8).gameObject);
        Assert.Equal("CleaningScene", Application.loadedLevelName);
        Assert.True(GameManager.Instance.isDental);

        BuildMap();
        // A click at this point returns to the main menu.
        Engine.Click(0, 4);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}

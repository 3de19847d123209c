/*
 * Tests of the menus that click through them with Do and check the scene now loaded, the quit
 * flag, the options kept across a second Program.Start, and how pausing treats time, input and the
 * cursor.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Run
{
    /// <summary>
    /// Reads a volume the options wrote into Scenes.mixer; whatever the call returns to say whether
    /// the read worked is ignored.
    /// </summary>
    static float Mixer(string name)
    {
        Scenes.mixer.GetFloat(name, out float value);
        return value;
    }

    [Fact]
    public void MainMenuButtonsLoadTheirScenesAndQuitEndsTheRun()
    {
        Do("click MainMenu.PlayButton");
        Assert.Equal("PlayMenu", Engine.scene);
        Do("click GameMenu.BackButton", "click MainMenu.HallOfFame");
        Assert.Equal("HallOfFame", Engine.scene);
        Do("click GameMenu.BackButton", "click MainMenu.OptionsButton");
        Assert.Equal("Options", Engine.scene);
        Do("click GameMenu.BackButton");
        Assert.Equal("MainMenu", Engine.scene);
        Do("click MainMenu.QuitButton");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void NewGameStartsFreshAfterAnEarlierGame()
    {
        // A first game with a jump and a second of play comes before this one, so the asserts show
        // that none of its jumps, time or frost carry into the next new game.
        Do("click MainMenu.PlayButton", "click GameMenu.NewGameButton", "jump", "wait 1", "pause", "click PauseMenu.Menu");
        Do("click MainMenu.PlayButton", "click GameMenu.NewGameButton");
        string screen = Do("show");
        Assert.Contains("scene: Demo Level\n", screen);
        Assert.Contains("JumpsText: Jumps: 0\n", screen);
        Assert.Contains("Timer: 00:00:00:00\n", screen);
        Assert.Contains("FrostSlider: 0\n", screen);
    }

    [Fact]
    public void SavedOptionsAreShownAndAppliedInALaterRunAndUnsavedOnesAreDropped()
    {
        // Resolution index 1 is 1920x1080 in the stub's Screen.resolutions list.
        Do("click MainMenu.OptionsButton", "click OptionsMenu.SetMusicVolume -20", "click OptionsMenu.SetSoundVolume -10",
            "click OptionsMenu.SetQuality 2", "click OptionsMenu.SetResolution 1", "click OptionsMenu.SetFullScreen false");
        Assert.Equal(-20, Mixer("musicVolume"));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal((1920, 1080, false), (Screen.width, Screen.height, Screen.fullScreen));
        Do("click OptionsMenu.Save");

        // Screen and quality are changed before a second Program.Start, so the asserts that follow
        // can only pass if the saved options are applied again; the -5 music change is never saved
        // and must not show.
        Screen.SetResolution(640, 480, true);
        QualitySettings.SetQualityLevel(0);
        Program.Start();
        Assert.Equal((-20, -10), (Mixer("musicVolume"), Mixer("soundVolume")));
        Do("click MainMenu.OptionsButton", "click OptionsMenu.SetMusicVolume -5", "click GameMenu.BackButton", "click MainMenu.OptionsButton");
        Assert.Equal("scene: Options\nResolutionDropdown: 1920x1080\nQualityDropdown: High\nMusicSlider: -20\nSoundSlider: -10\n", Do("show"));
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        // A stored index past the three resolutions shows the first one, 1280x720.
        PlayerPrefs.SetInt("resolution", 7);
        Do("click GameMenu.BackButton", "click MainMenu.OptionsButton");
        Assert.Contains("ResolutionDropdown: 1280x720\n", Do("show"));
    }

    [Fact]
    public void PauseStopsTimeAndTheBoardUntilResumedAndLeavesWithTimeRunning()
    {
        Do("click MainMenu.PlayButton", "click GameMenu.NewGameButton", "wait 1", "pause");
        string paused = Do("show");
        Assert.Contains("PauseMenu: Paused\n", paused);
        Assert.True(Cursor.visible);
        // While paused, a board command and a second of waiting must leave the shown text exactly
        // as it was.
        Do("mouse 3 4", "board", "wait 1");
        Assert.Equal(paused, Do("show"));

        Do("click PauseMenu.Resume");
        Assert.DoesNotContain("Paused", Do("show"));
        Assert.False(Cursor.visible);
        Assert.Equal(1, Time.timeScale);

        // Leaving the pause for Options or for the main menu must put timeScale back to 1.
        Do("pause", "click PauseMenu.Options");
        Assert.Equal(("Options", 1f), (Engine.scene, Time.timeScale));
        Do("click GameMenu.NewGameButton", "pause", "click PauseMenu.Menu");
        Assert.Equal(("MainMenu", 1f), (Engine.scene, Time.timeScale));
        Do("click MainMenu.PlayButton", "click GameMenu.NewGameButton", "pause", "click PauseMenu.QuitGame");
        Assert.True(Engine.quit);
    }
}

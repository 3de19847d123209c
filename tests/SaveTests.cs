/*
 * Checks that quitting saves the game and that Continue brings it back. The Run base class gives
 * each test its own save folder, and Continue relaunches the program against that same folder. The
 * first test plays a scripted session, records state, quits, continues and compares. The second
 * test starts with no save, then continues after a save, then reaches the Frozen scene, where the
 * save file is gone, and continues into a fresh game.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : Run
{
    static string SaveFile => Path.Combine(Application.persistentDataPath, "player.json");

    static void Continue()
    {
        // Start runs again, but the save folder set by the Run constructor stays the same, so the
        // save from the previous run is still there.
        Program.Start();
        Do("click MainMenu.PlayButton", "click GameMenu.ContinueButton");
    }

    [Fact]
    public void ContinueRestoresTheGameAsItWasAtQuit()
    {
        Do("click MainMenu.PlayButton", "click GameMenu.NewGameButton", "move 1", "jump", "move 0", "at 6 100", "at 0 1", "wait 1",
            "mouse 3 4", "board", "wait 0.6", "touch Antenna Wall", "at 6 150", "wait 0.2");
        string before = Do("show");
        (int score, int frost, Vector3 board) = (Timer.score, Find<Frost>().frostNum, Find<Hoverboard>().transform.position);
        Assert.True(frost > 0);
        Do("quit");

        Continue();
        string after = Do("show");
        Assert.Contains("Player at (6, 150)\n", after);
        // The third line of the earlier show output must come back unchanged.
        Assert.Contains(before.Split('\n')[2], after);
        Assert.Equal(board, Find<Hoverboard>().transform.position);
        Assert.True(Find<Hoverboard>().isPlaced);
        // The score is split into two two-digit parts, so a score of 1234 must print as
        // 00:00:12:34.
        Assert.Contains($"Timer: 00:00:{score / 100:00}:{score % 100:00}\n", after);
        Assert.Equal((1, 1, frost, true), (Find<PlayerController>().jumpCount, Find<JumpFall>().falls, Find<Frost>().frostNum, Find<Antenna>().isBroken));
        // The HUD texts are checked only after a short wait, and they must show the restored
        // counts.
        Assert.Contains("Jumps: 1\nFailsText: Fails: 1\n", Do("wait 0.02", "show"));
    }

    [Fact]
    public void ContinueStartsFreshWithoutASaveAndAfterAFreeze()
    {
        Do("click MainMenu.PlayButton", "click GameMenu.ContinueButton");
        Assert.Equal((0, new Vector3(0, 1, 0)), (Find<PlayerController>().jumpCount, Find<PlayerController>().transform.position));
        Do("wait 0.1", "jump", "at 0 250", "quit");

        Continue();
        Assert.Equal((1, new Vector3(0, 250, 0)), (Find<PlayerController>().jumpCount, Find<PlayerController>().transform.position));
        Do("wait 2");
        Assert.Equal("Frozen", Engine.scene);
        // Once the scene is Frozen the save file must be absent, so the next Continue starts from
        // the initial position.
        Assert.False(File.Exists(SaveFile));
        Do("quit");

        Continue();
        Assert.Equal((0, new Vector3(0, 1, 0)), (Find<PlayerController>().jumpCount, Find<PlayerController>().transform.position));
    }
}

/*
 * Plays whole runs through the host's commands and checks what the hall of fame shows. Each player
 * is signed in by setting LOOTLOCKER_PLAYER before restarting at the main menu. Scores build up in
 * the leaderboard file across these sign-ins.
 */
using System;
using System.IO;
using System.Linq;
using LootLocker;
using LootLocker.Requests;
using UnityEngine;
using Xunit;

public class HallOfFameTests : Run
{
    static void SignIn(string player)
    {
        // Set before Program.Start, so the player StartWhiteLabelSession names is this one.
        Environment.SetEnvironmentVariable("LOOTLOCKER_PLAYER", player);
        Program.Start();
    }

    static int Finish(string player, string wait)
    {
        SignIn(player);
        Do("click MainMenu.PlayButton", "click GameMenu.NewGameButton", wait, "at 10 211");
        // Read before touching Finish, which uploads exactly Timer.score.
        int score = Timer.score;
        Do("touch Player Finish");
        Assert.Equal("HallOfFame", Engine.scene);
        return score;
    }

    [Fact]
    public void FinishedRunsAreListedBestFirstAndEachPlayerSeesTheirOwnBest()
    {
        int alice = Finish("alice", "wait 5");
        int bob = Finish("bob", "wait 2");
        // This slower run is not listed: SubmitScore keeps alice's lower score from the first run.
        Finish("alice", "wait 8");
        SignIn("carol");
        // In hundredths: 1 h = 360000, 2 min = 12000, 5 s = 500, plus 12, gives 372512, shown as
        // 01:02:05:12.
        HallOfFame.UploadScore(372512, "10840");
        for (int i = 0; i < 10; i++)
        {
            SignIn("player" + i);
            // Ten scores above carol's make fourteen players, but only ten rows are listed.
            HallOfFame.UploadScore(400000 + i, "10840");
        }

        SignIn("alice");
        Do("click MainMenu.HallOfFame");
        string screen = Do("show");
        Assert.Contains($"Row: 1 bob 00:00:02:{bob % 100:00}\nRow: 2 alice 00:00:05:{alice % 100:00}\nRow: 3 carol 01:02:05:12\n", screen);
        Assert.Equal(10, screen.Split('\n').Count(line => line.StartsWith("Row: ")));
        Assert.Contains($"PlayerRow: 2 alice 00:00:05:{alice % 100:00}\n", screen);
        SignIn("bob");
        Do("click MainMenu.HallOfFame");
        Assert.Contains($"PlayerRow: 1 bob 00:00:02:{bob % 100:00}\n", Do("show"));
    }

    [Fact]
    public void APlayerWithNoScoreKeepsTheOwnRowAndTheFailureIsLogged()
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Do("click MainMenu.HallOfFame");
        Console.SetOut(console);
        Assert.Contains("PlayerRow: - - --:--:--:--\n", Do("show"));
        Assert.Contains("failed: ", log.ToString());
    }

    [Fact]
    public void LogOutEndsTheSessionAndWithoutOneStaysInTheMenu()
    {
        Do("click MainMenu.PlayerLogout");
        Assert.Equal("MainMenu", Engine.scene);
        Do("click MainMenu.HallOfFame", "click GameMenu.BackButton", "click MainMenu.PlayerLogout");
        Assert.Equal("Login", Engine.scene);
        // The logout above has closed the session, so ending it again fails with 401.
        LootLockerAPIManager.EndSession(new LootLockerSessionRequest(), response => Assert.False(response.success));
    }
}

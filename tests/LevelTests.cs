/*
 * Tests of the playable level, each starting a new run through Level and then driving it with the
 * text commands of Do, whose returned screen text the assertions search for lines such as "Fails:
 * 1". Objects got through Find are then checked field by field against exact numbers. Because
 * GameSettings is static, Level sets difficulty and cheats before Program.Start, and a test that
 * calls Level again gets a fresh player and body.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Run
{
    PlayerController player;
    Rigidbody2D body;

    /// <summary>
    /// Sets the static settings before Program.Start so the new run reads them, then reaches the
    /// level by menu clicks and 0.1 s of game time before looking up the player.
    /// </summary>
    void Level(GameSettings.GameModes difficulty = GameSettings.GameModes.Easy, bool cheats = false)
    {
        GameSettings.difficulty = difficulty;
        GameSettings.cheats = cheats;
        Program.Start();
        Do("click MainMenu.PlayButton", "click GameMenu.NewGameButton", "wait 0.1");
        player = Find<PlayerController>();
        body = player.GetComponent<Rigidbody2D>();
    }

    [Fact]
    public void MovingSetsSpeedAndFacingAndStandingStillOnGroundClearsIt()
    {
        Level();
        Do("move 1");
        // Input 1 gives speed 5 and an animator Speed equal to the input, with only facingRight
        // set; input -1 mirrors it.
        Assert.Equal((5f, true, false, 1f), (body.velocity.x, player.facingRight, player.facingLeft, player.animator.GetFloat("Speed")));
        Do("move -1");
        Assert.Equal((-5f, false, true, -1f), (body.velocity.x, player.facingRight, player.facingLeft, player.animator.GetFloat("Speed")));
        Do("at 0 30", "move 0");
        Assert.Equal((0f, false, true), (body.velocity.x, player.facingRight, player.facingLeft));
        Do("at 0 1");
        Assert.Equal((false, false), (player.facingRight, player.facingLeft));
    }

    [Fact]
    public void JumpWorksFromGroundBoardAndWallButNotInTheAir()
    {
        Level();
        // A ground jump sets vertical speed 12 and shows one jump; a second try at height 30 adds
        // nothing, while the board and the wall each allow one more.
        Do("jump");
        Assert.Equal(12, body.velocity.y);
        Assert.Contains("Jumps: 1\n", Do("show"));
        Do("at 0 30", "jump");
        Assert.Equal(1, player.jumpCount);
        Do("at 0 1", "mouse 0 20", "board", "wait 0.6", "at 0 21.15", "jump");
        Assert.Equal(2, player.jumpCount);
        Do("at 8.4 50", "axe", "jump");
        Assert.Equal((3, false), (player.jumpCount, player.isOnWall));
    }

    [Fact]
    public void IceAxeHoldsTheWallForOneSecondOncePerLanding()
    {
        Level();
        // At height 1 the wall is not held; at (8.4, 50) it is, with the body fully frozen until
        // about 1 s has passed, then only rotation stays frozen, and a second use before landing
        // does nothing.
        Do("at 8.4 1", "axe");
        Assert.False(player.isOnWall);
        Do("at 8.4 50", "axe");
        Assert.Equal((true, RigidbodyConstraints2D.FreezeAll), (player.isOnWall, body.constraints));
        Do("wait 1.1");
        Assert.Equal((false, RigidbodyConstraints2D.FreezeRotation), (player.isOnWall, body.constraints));
        Do("axe");
        Assert.False(player.isOnWall);
    }

    [Fact]
    public void BoardFliesToTheCursorHoversAndComesBackOncePerLanding()
    {
        Level();
        Hoverboard board = Find<Hoverboard>();
        // From (0, 30) the board reaches the cursor by 0.5 s, is placed by 2.4 s and by 3.9 s is
        // back beside the player, 0.3 to the left.
        Do("at 0 30", "mouse -3 -2", "board", "wait 0.5");
        Assert.Contains("Hoverboard at (-3, -2)\n", Do("show"));
        Do("wait 1.9");
        Assert.True(board.isPlaced);
        Do("wait 1.5");
        Assert.Contains("Hoverboard at (-0.3, 30)\n", Do("show"));
        Do("board");
        Assert.Equal((1, false), (board.usedCount, board.isPlaced));
        Do("at 0 1", "touch Antenna Wall", "board", "wait 1.6");
        Assert.Equal((2, false), (board.usedCount, board.isPlaced));
    }

    [Fact]
    public void AntennaFollowsFacingAndWallAndBreaksOnlyOnOtherObjects()
    {
        Level();
        Antenna antenna = Find<Antenna>();
        // The antenna sits 1.3 above the player and 0.4 to the side it faces, the wall side at
        // (8.4, 50); only a wall touch breaks it, and on Easy it is fixed between 19.8 and 20.2 s
        // later.
        Assert.Contains("Antenna at (0, 2.3)\n", Do("show"));
        Assert.Contains("Antenna at (0.4, 2.3)\n", Do("move 1", "show"));
        Assert.Contains("Antenna at (-0.4, 2.3)\n", Do("move -1", "show"));
        Assert.Contains("Antenna at (8.8, 51.3)\n", Do("move 0", "at 8.4 50", "axe", "show"));
        Do("touch Antenna Player", "touch Antenna Hoverboard");
        Assert.False(antenna.isBroken);
        // Moving keeps the frost off during the long waits.
        Do("touch Antenna Wall", "move 1", "wait 19.8");
        Assert.True(antenna.isBroken);
        Do("wait 0.4");
        Assert.False(antenna.isBroken);
    }

    [Fact]
    public void AntennaRepairTakesFortySecondsOnHardcoreAndNeverHappensOnNightmare()
    {
        Level(GameSettings.GameModes.Hardcore);
        Do("touch Antenna Wall", "move 1", "wait 39.8");
        Assert.True(Find<Antenna>().isBroken);
        Do("wait 0.4");
        Assert.False(Find<Antenna>().isBroken);
        Level(GameSettings.GameModes.Nightmare);
        Do("touch Antenna Wall", "move 1", "wait 60");
        Assert.True(Find<Antenna>().isBroken);
    }

    /// <summary>
    /// Sets the count to start with the timer at zero, runs 0.12 s of frames after the commands and
    /// returns the count, so every case is measured over the same span.
    /// </summary>
    static int Tick(Frost frost, int start, params string[] commands)
    {
        Do(commands);
        frost.time = 0;
        frost.frostNum = start;
        Do("wait 0.12");
        return frost.frostNum;
    }

    [Fact]
    public void FrostGrowsFasterInEachHigherBandAndMeltsWhileMoving()
    {
        Level();
        Frost frost = Find<Frost>();
        // Counts 1, 2, 2, 4, 8 put band edges at 100 and 150 and a faster band again by 200;
        // starting at 10 while moving ends at 8, which the slider also shows.
        Assert.Equal(new[] { 1, 2, 2, 4, 8 }, new[] { "99.9", "100", "149.9", "150", "200" }.Select(y => Tick(frost, 0, "at 0 " + y)));
        Assert.Equal(8, Tick(frost, 10, "move 1"));
        Assert.Equal("8", Do("show").Split("FrostSlider: ")[1].Split('\n')[0]);
    }

    [Fact]
    public void FrostDoublesOnHardcoreAndNeverMeltsOnNightmare()
    {
        Level(GameSettings.GameModes.Hardcore);
        // Hardcore doubles the lowest band's 1 to 2; on Nightmare, 10 stays 10 while moving.
        Assert.Equal(2, Tick(Find<Frost>(), 0, "at 0 1"));
        Level(GameSettings.GameModes.Nightmare);
        Assert.Equal(10, Tick(Find<Frost>(), 10, "move 1"));
    }

    [Fact]
    public void DropsAndDeathZoneRespawnsCountAsFallsUnlessBothFailResistsWereTouched()
    {
        Level();
        // Reaching (6, 100) counts nothing and the drop to (0, 1) counts one; the antenna in the
        // DeathZone counts nothing, the player there counts and respawns at (0, 1). FailResist
        // alone still lets the next drop count, touching FailResist2 too spares one drop only.
        Assert.Contains("Fails: 0\n", Do("at 6 100", "show"));
        Assert.Contains("Fails: 1\n", Do("at 0 1", "show"));
        Assert.Contains("Fails: 1\n", Do("touch Antenna DeathZone", "show"));
        string screen = Do("at -3 -19", "touch Player DeathZone", "show");
        Assert.Contains("Fails: 2\n", screen);
        Assert.Contains("Player at (0, 1)\n", screen);
        Assert.Contains("Fails: 3\n", Do("touch Player FailResist", "at 6 100", "at 0 1", "show"));
        Assert.Contains("Fails: 3\n", Do("touch Player FailResist2", "at 6 100", "at 0 1", "show"));
        Assert.Contains("Fails: 4\n", Do("at 6 100", "at 0 1", "show"));
    }

    [Fact]
    public void TimerShowsTheRunTimeAndScoresItInHundredths()
    {
        Level();
        // Level's 0.1 s plus 61 s is 61.1 s, or 6110 hundredths; the range allows one 0.02 s frame
        // less or two more.
        Do("move 1", "wait 61");
        Assert.Contains("Timer: 00:01:01:1", Do("show"));
        Assert.InRange(Timer.score, 6108, 6114);
        Find<Timer>().PauseTimer();
        int score = Timer.score;
        Do("wait 1");
        Assert.Equal(score, Timer.score);
    }

    [Fact]
    public void CheatsTeleportToTheMouseAndKeepTheAntennaAndFrostOff()
    {
        Level();
        // Without cheats a right click leaves the player at (0, 1); with them it moves the player
        // to the cursor, zeroes the jump's vertical speed and keeps the antenna whole and the
        // frost at 0.
        Do("mouse -4 7", "rclick");
        Assert.Equal(new Vector3(0, 1, 0), player.transform.position);
        Level(cheats: true);
        Do("jump", "mouse -4 7", "rclick");
        Assert.Equal((new Vector3(-4, 7, 0), 0f), (player.transform.position, body.velocity.y));
        Do("touch Antenna Wall", "wait 1");
        Assert.Equal((false, 0), (Find<Antenna>().isBroken, Find<Frost>().frostNum));
    }

    [Fact]
    public void CustomCursorFollowsTheMouseAndHidesTheSystemCursor()
    {
        Level();
        Do("mouse 3 -4");
        Assert.Equal((new Vector3(3, -4, 0), false), (Find<CustomCursor>().transform.position, Cursor.visible));
    }
}

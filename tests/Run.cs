using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each test is a new run of the example program, at the main menu, with a save folder of its own.
/// </summary>
public abstract class Run : IDisposable
{
    protected Run()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "climbing-game-tests", Guid.NewGuid().ToString());
        Environment.SetEnvironmentVariable("LOOTLOCKER_PLAYER", "alice");
        GameSettings.difficulty = GameSettings.GameModes.Easy;
        GameSettings.cheats = false;
        FailResist.failResist1 = false;
        FailResist.failResist2 = false;
        Program.Start();
    }

    public void Dispose()
    {
        Directory.Delete(Application.persistentDataPath, true);
    }

    protected static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Program.Do));
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>().First();
    }
}

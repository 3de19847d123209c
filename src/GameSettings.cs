/// <summary>
/// Difficulty and cheats, set by the caller and read by Antenna, Frost and PlayerController.
/// </summary>
public static class GameSettings
{
    public enum GameModes
    {
        Easy,
        Hardcore,
        Nightmare
    }

    public static GameModes difficulty;
    public static bool cheats;
}

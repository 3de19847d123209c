using UnityEngine;

/// <summary>
/// The saved state of a run, written to player.json.
/// </summary>
[System.Serializable]
public class GameData
{
    public Vector3 playerPosition;
    public float playerVelocityX;
    public float playerVelocityY;
    public bool isOnWall;
    public int jumpCount;
    public int fallCount;
    public int frostNumber;
    public int score;
    public bool isBroken;
    public Vector3 hoverboardPosition;
    public bool canBeUsed;
    public bool isPlaced;
    public float actualHoverTime;
}

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The trigger at the top of the level: the player entering it uploads the run's time to the hall of
/// fame and opens it.
/// </summary>
public class Finish : MonoBehaviour
{
    //lootlocker leaderboard key
    private string leaderboardId = "10840";

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Player"))
        {
            HallOfFame.UploadScore(Timer.score, leaderboardId);
            SceneManager.LoadScene("HallOfFame");
        }
    }
}

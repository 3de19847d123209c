/*
 * Fills a leaderboard screen. On start it opens a white-label LootLocker session, requests the
 * first 10 entries (offset 0) of the leaderboard and instantiates one row per entry under this
 * transform. Each row's child 0 gets the rank and child 1 the player name, while children 0, 2, 4
 * and 6 of child 2 get hours, minutes, seconds and hundredths, each padded to two digits. The
 * static UploadScore submits a score to a given leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LootLocker.Requests;

public class HallOfFame : MonoBehaviour
{
    //lootlocker leaderboard key
    private string leaderboardId = "10840"; //halloffame
    GameObject g;
    [SerializeField] private GameObject playerScorePrefab;
    int scoreNum;
    int hours;
    int minutes;
    int secs;
    int ms;

    // Start is called before the first frame update
    void Start()
    {
        GetAllScores(leaderboardId);
    }

    // Update is called once per frame
    void Update()
    {

    }

    //funkcja wywoływana w luce gry
    public static void UploadScore(int score, string leaderboardId)
    {
        string playerName = "";
        // SubmitScore is issued inside the session callback, so it runs only after the session
        // request returns, whatever its outcome; the playerName passed is empty.
        LootLockerSDKManager.StartWhiteLabelSession((response) =>
        {
            LootLockerSDKManager.SubmitScore(playerName, score, leaderboardId, (response) =>
            {
                if (response.success)
                {
                    Debug.Log("Uploaded score");
                }
                else
                {
                    Debug.Log("Failed : " + response.Error);
                }
            });
        });
    }

    //pobieranie nazwy gracza oraz wyniku
    public void GetAllScores(string leaderboardId)
    {
        LootLockerSDKManager.StartWhiteLabelSession((response) =>
    {
        LootLockerSDKManager.GetScoreList(leaderboardId, 10, 0, (response) =>
            {
                // A failed request is only logged. A null items array is replaced by an empty one,
                // so no rows are built.
                if (response.statusCode == 200)
                {
                    Debug.Log("Successful");
                }
                else
                {
                    Debug.Log("failed: " + response.Error);
                }

                //wyswietlenie graczy
                foreach (LootLockerLeaderboardMember player in response.items ?? new LootLockerLeaderboardMember[0])
                {
                    // g and the time fields are shared across iterations and are overwritten for
                    // each entry.
                    g = Instantiate(playerScorePrefab, transform);
                    g.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = player.rank.ToString();
                    g.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = player.player.name;
                    scoreNum = player.score;
                    // Splits hundredths into h:m:s:cs, e.g. 372512 gives 12 cs, 3725 s, then 5 s,
                    // 62 min, 2 min, 1 h, shown as 01:02:05:12.
                    ms = scoreNum % 100;
                    scoreNum = (scoreNum - ms) / 100;
                    secs = scoreNum % 60;
                    scoreNum = (scoreNum - secs) / 60;
                    minutes = scoreNum % 60;
                    scoreNum = (scoreNum - minutes) / 60;
                    hours = scoreNum;
                    // PadLeft only pads, so hours of 100 or more show all their digits.
                    g.transform.GetChild(2).GetChild(0).GetComponent<TextMeshProUGUI>().text = hours.ToString().PadLeft(2, '0');
                    g.transform.GetChild(2).GetChild(2).GetComponent<TextMeshProUGUI>().text = minutes.ToString().PadLeft(2, '0');
                    g.transform.GetChild(2).GetChild(4).GetComponent<TextMeshProUGUI>().text = secs.ToString().PadLeft(2, '0');
                    g.transform.GetChild(2).GetChild(6).GetComponent<TextMeshProUGUI>().text = ms.ToString().PadLeft(2, '0');

                }
                Destroy(playerScorePrefab);
            });
    });
    }
}

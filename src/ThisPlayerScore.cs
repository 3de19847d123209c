/*
 * Shows the signed-in player's own leaderboard entry. After a white-label LootLocker session
 * starts, it asks for the rank of that session's player id on the leaderboard. It then writes the
 * rank, the name and the score as hh:mm:ss:cc into the children of thisPlayerScore, laid out like
 * a HallOfFame row. A non-200 reply is only logged and leaves the display as it was.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LootLocker.Requests;

public class ThisPlayerScore : MonoBehaviour
{
    //lootlocker leaderboard key
    private string leaderboardId = "10840";
    [SerializeField] private GameObject thisPlayerScore;
    int scoreNum;
    int hours;
    int minutes;
    int secs;
    int ms;

    // Start is called before the first frame update
    void Start()
    {
        GetScore();
    }

    // Update is called once per frame
    void Update()
    {

    }

    //pobieranie gracza po ID
    public void GetScore()
    {
        Debug.Log("1");
        LootLockerSDKManager.StartWhiteLabelSession((response) =>
        {
            Debug.Log("2");
            // The player id passed here comes from the session reply.
            LootLockerSDKManager.GetMemberRank(leaderboardId, response.player_id.ToString(), (response) =>
                {
                    Debug.Log("3");
                    if (response.statusCode == 200)
                    {
                        Debug.Log("5");
                        Debug.Log(response.rank);
                        thisPlayerScore.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = response.rank.ToString();
                        thisPlayerScore.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = response.player.name;
                        scoreNum = response.score;
                        Debug.Log(response.score);
                        // The score is read as hundredths of a second. For example, 6150 gives 50
                        // hundredths and 61 seconds, then 1 second, 1 minute and 0 hours, shown as
                        // 00:01:01:50.
                        ms = scoreNum % 100;
                        scoreNum = (scoreNum - ms) / 100;
                        secs = scoreNum % 60;
                        scoreNum = (scoreNum - secs) / 60;
                        minutes = scoreNum % 60;
                        scoreNum = (scoreNum - minutes) / 60;
                        hours = scoreNum;
                        thisPlayerScore.transform.GetChild(2).GetChild(0).GetComponent<TextMeshProUGUI>().text = hours.ToString().PadLeft(2, '0');
                        thisPlayerScore.transform.GetChild(2).GetChild(2).GetComponent<TextMeshProUGUI>().text = minutes.ToString().PadLeft(2, '0');
                        thisPlayerScore.transform.GetChild(2).GetChild(4).GetComponent<TextMeshProUGUI>().text = secs.ToString().PadLeft(2, '0');
                        thisPlayerScore.transform.GetChild(2).GetChild(6).GetComponent<TextMeshProUGUI>().text = ms.ToString().PadLeft(2, '0');
                    }
                    else
                    {
                        Debug.Log("failed: " + response.Error);
                    }
                });
        });
    }
}

/*
 * Drives a frost meter shown on a slider. Every period seconds, a motionless player off the wall
 * gains frost, faster at greater height and doubled on Hardcore, while a moving player loses 2 per
 * tick except on Nightmare. Cheats pause the meter but not the limit check. Reaching frostMax
 * deletes the save file and loads the Frozen scene, and frostNum is saved and loaded through
 * IDataPersistence.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LootLocker;
using LootLocker.Requests;

public class Frost : MonoBehaviour, IDataPersistence
{
    public Slider slider;
    public int frostNum;
    public int frostMax;
    public float time;
    int addFrost = 1;
    public float period = 0.1f;

    [SerializeField] private Rigidbody2D player;
    [SerializeField] private GameObject playerObj;

    private PlayerController playerController;

    // Start is called before the first frame update
    void Start()
    {
        playerController = playerObj.GetComponent<PlayerController>();

        if(GameSettings.difficulty == GameSettings.GameModes.Hardcore)
        {
            addFrost = 2;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameSettings.cheats == false)
        {
            time += Time.deltaTime;

            // time is reset to 0 rather than reduced by period, so each tick waits a full period.
            // For example, Hardcore at y 160 adds 2 × 4 = 8 per 0.1 s tick, which is 80 per
            // second.
            if (time >= period)
            {
                time = 0;
                // Any velocity, a full meter or wall contact falls through to the thaw branch.
                if (player.velocity.x == 0 && player.velocity.y == 0 && frostNum < frostMax && playerController.isOnWall == false)
                {

                    // Higher means faster freezing: x1 below 100, x2 from 100, x4 from 150, x8 from
                    // 200; each band starts where the one below ends.
                    if (player.position.y < 100)
                    {
                        frostNum += addFrost;
                    }
                    else if (player.position.y >= 100 && player.position.y < 150)
                    {
                        frostNum += addFrost * 2;
                    }
                    else if (player.position.y >= 150 && player.position.y < 200)
                    {
                        frostNum += addFrost * 4;
                    }
                    else if (player.position.y >= 200)
                    {
                        frostNum += addFrost * 8;
                    }
                    SetFrost(frostNum);
                }
                else if (frostNum > 0)
                {
                    if (GameSettings.difficulty != GameSettings.GameModes.Nightmare)
                    {
                        frostNum -= 2;
                        SetFrost(frostNum);

                    }
                }
            }
        }

        // This check runs every frame, also with cheats on, so a loaded frostNum at or above
        // frostMax ends the run at once; player.json in persistentDataPath is deleted before the
        // scene change.
        if (frostNum >= frostMax)
        {
            string filePath = System.IO.Path.Combine(Application.persistentDataPath, "player.json");

            if (System.IO.File.Exists(filePath))
            {
                System.IO.File.Delete(filePath);
            }
            SceneManager.LoadScene("Frozen");
        }
    }

    public void SetFrost(int frost)
    {
        slider.value = frost;
    }

    public void LoadData(GameData data)
    {
        this.frostNum = data.frostNumber;
    }
    public void SaveData(ref GameData data)
    {
        data.frostNumber = this.frostNum;
    }
}

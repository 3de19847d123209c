using UnityEngine;
using UnityEngine.SceneManagement;
using LootLocker.Requests;
using LootLocker;

/// <summary>
/// Scene names passed to LoadScene must match scenes included in the build.
/// </summary>
public class MainMenu : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        //wyswietlanie folderu ze stanem gry
        Debug.Log(Application.persistentDataPath);
    }

    // Update is called once per frame
    void Update()
    {
    }

    //przyciski menu glowenego
    public void PlayButton()
    {
        SceneManager.LoadScene("PlayMenu");
    }

    public void HallOfFame()
    {
        SceneManager.LoadScene("HallOfFame");
    }

    public void OptionsButton()
    {
        SceneManager.LoadScene("Options");
    }

    public void QuitButton()
    {
        // Application.Quit does nothing in the editor, so the log line is the only visible effect
        // there.
        Application.Quit();
        Debug.Log("QUIT!");
    }

    //wylogowanie gracza
    public void PlayerLogout()
    {
        //wylogowanie w obrebie lootlockeraAPI
        LootLockerAPIManager.EndSession(new LootLockerSessionRequest(), (response) =>
        {
            // On failure the player stays in the menu and the session is not treated as ended.
            if (!response.success)
            {
                Debug.Log(response.Error);
                return;
            }
            //przeniesienie do menu logowania
            SceneManager.LoadScene("Login");
        });
    }
}

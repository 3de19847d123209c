using UnityEngine;
using UnityEngine.SceneManagement;

public class GameMenu : MonoBehaviour
{
    /// <summary>
    /// Read by the level to decide whether to restore saved state; it is reset to false whenever a
    /// menu with this script starts.
    /// </summary>
    public static bool loadGame;

    // Start is called before the first frame update
    void Start()
    {
        loadGame = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    //rozpoczecie gry od poczatku
    public void NewGameButton()
    {
        SceneManager.LoadScene("Demo Level");
    }

    //kontynuowanie gry
    public void ContinueButton()
    {
        // LoadScene takes effect at the end of the frame, so setting the flag afterwards still
        // happens before the level starts.
        SceneManager.LoadScene("Demo Level");
        loadGame = true;
    }

    //wyszcie do menu glownego
    public void BackButton()
    {
        SceneManager.LoadScene("MainMenu");
    }
}

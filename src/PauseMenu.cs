using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts such as Hoverboard can block input while paused; it persists across
    /// scene loads.
    /// </summary>
    public static bool isPaused;
    public GameObject pauseMenu;

    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
        // Pause then Resume leaves the menu hidden, time scale 1 and cursor hidden whatever state
        // the scene was saved in.
        Pause(); //0
        Resume(); //1
    }

    // Update is called once per frame
    void Update()
    {

    }

    //funkcja przerwania gry
    public void PauseGame(InputAction.CallbackContext ctx)
    {
        if (ctx.performed)
        {
            if (isPaused)
            {
                Resume();
            }
            else if (!isPaused)
            {
                Pause();
            }
        }
    }

    //wznowienie gry
    public void Resume()
    {
        pauseMenu.SetActive(false);
        // Time scale 0 stops physics and deltaTime-based timers, including the frost meter.
        Time.timeScale = 1;
        isPaused = false;
        Cursor.visible = false;
    }

    //przerwanie gry
    public void Pause()
    {
        Cursor.visible = true;
        pauseMenu.SetActive(true);
        Time.timeScale = 0;
        isPaused = true;
    }

    //wyjscie z gry
    public void QuitGame()
    {
        Application.Quit();
        Time.timeScale = 1;
    }

    //wyjscie do menu glownego z poziomu przerwania
    public static void Menu()
    {
        SceneManager.LoadScene("MainMenu");
        // Time scale is static, so it must be restored to 1 or the next scene would stay frozen.
        Time.timeScale = 1;
    }

    //wyjscie do menu visualicji z poziomu przerwania
    public static void Options()
    {
        SceneManager.LoadScene("Options");
        Time.timeScale = 1;
    }
}

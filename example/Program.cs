using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the engine's host part: starts at the main menu and hands each typed command to the game,
/// then runs a frame, until quit or the end of input.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.Write(Do(line));
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
        }
        // The end of input closes the window.
        if (!Engine.quit)
        {
            Application.Quit();
        }
    }

    /// <summary>
    /// A new run of the program, at the main menu.
    /// </summary>
    public static void Start()
    {
        Scenes.Register();
        Engine.Start("MainMenu");
    }

    /// <summary>
    /// Carries out one command and returns what it prints.
    /// </summary>
    public static string Do(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                return "";
            case "click":
                Click(words[1], words.ElementAtOrDefault(2));
                break;
            case "move":
                float x = Input.axes["Horizontal"] = Number(words[1]);
                Act("Move", new Vector2(x, 0), x == 0 ? new[] { InputActionPhase.Canceled } : new[] { InputActionPhase.Started, InputActionPhase.Performed });
                break;
            case "jump":
            case "axe":
            case "board":
            case "pause":
                Act(words[0] == "jump" ? "Jump" : words[0] == "axe" ? "IceAxe" : words[0] == "board" ? "Hoverboard" : "Pause", 1f, InputActionPhase.Started, InputActionPhase.Performed, InputActionPhase.Canceled);
                break;
            case "mouse":
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                break;
            case "rclick":
                Input.buttonDown = 1;
                break;
            case "at":
                // Where the physics would have carried it, at rest.
                Rigidbody2D body = Find("Player").GetComponent<Rigidbody2D>();
                body.position = new Vector2(Number(words[1]), Number(words[2]));
                body.velocity = new Vector2(0, 0);
                break;
            case "touch":
                Physics2D.Touch(Find(words[1]).GetComponent<Collider2D>(), Find(words[2]).GetComponent<Collider2D>());
                break;
            case "wait":
                for (int frame = 0; frame < Math.Round(Number(words[1]) / Engine.step) && !Engine.quit; frame++)
                {
                    Engine.Frame();
                }
                return "";
            case "show":
                return Show();
            case "quit":
                Application.Quit();
                return "";
            default:
                return "unknown command: " + words[0] + "\n";
        }
        if (!Engine.quit)
        {
            Engine.Frame();
        }
        return "";
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static GameObject Find(string name)
    {
        return Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no " + name + " in this scene");
    }

    // A UI control of the current scene calls that public method of that component.
    static void Click(string target, string argument)
    {
        string[] names = target.Split('.');
        MonoBehaviour component = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == names[0]);
        MethodInfo method = component?.GetType().GetMethod(names[1]) ?? throw new ArgumentException("no " + target + " in this scene");
        object[] arguments = method.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, arguments, null);
    }

    // The action's phases, in order, to the method the scene wires it to.
    static void Act(string action, object value, params InputActionPhase[] phases)
    {
        if (Scenes.actions.TryGetValue(action, out Action<InputAction.CallbackContext> wired))
        {
            foreach (InputActionPhase phase in phases)
            {
                wired(new InputAction.CallbackContext(phase, phase == InputActionPhase.Canceled ? null : value));
            }
        }
    }

    /// <summary>
    /// What the screen shows: the scene, each active text, slider and dropdown, and where the player,
    /// the board and the antenna are.
    /// </summary>
    public static string Show()
    {
        StringBuilder screen = new StringBuilder("scene: " + Engine.scene + "\n");
        foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>())
        {
            Transform parent = gameObject.transform.parent;
            string shown = Shown(gameObject, 2);
            if (shown != null && (!parent || Shown(parent.gameObject, 2) == null))
            {
                screen.Append(gameObject.name + ": " + shown + "\n");
            }
            if (new[] { "Player", "Hoverboard", "Antenna" }.Contains(gameObject.name))
            {
                screen.Append(gameObject.name + " at " + gameObject.transform.position + "\n");
            }
        }
        return screen.ToString();
    }

    // Its own text, slider or dropdown; else, up to depth levels down, its children's in one line.
    static string Shown(GameObject gameObject, int depth)
    {
        TMP_Dropdown dropdown = gameObject.GetComponent<TMP_Dropdown>();
        string own = gameObject.GetComponent<TextMeshProUGUI>()?.text ?? gameObject.GetComponent<Slider>()?.value.ToString(CultureInfo.InvariantCulture)
            ?? (dropdown ? dropdown.options.ElementAtOrDefault(dropdown.value) ?? dropdown.value.ToString() : null);
        GameObject[] children = Enumerable.Range(0, gameObject.transform.childCount).Select(i => gameObject.transform.GetChild(i).gameObject)
            .Where(c => c.activeInHierarchy).ToArray();
        string[] shown = children.Select(c => Shown(c, depth - 1)).ToArray();
        if (own != null || depth == 0 || children.Length == 0 || shown.Contains(null))
        {
            return own;
        }
        return string.Join(children.All(c => c.transform.childCount == 0) ? "" : " ", shown);
    }
}

/*
 * Builds each scene of the game from plain objects and components when the engine loads it, and
 * records which component method each input action reaches. Register, called from Program.Start,
 * gives the engine one builder per scene name, and Add wraps every builder so it first empties the
 * shared action table. Builders create objects with Make, colliders with Box and on-screen text
 * with Text, and fill private serialized fields by reflection through Serialize. The one mixer
 * made in Register is handed to the options menu and to every SoundController.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// The game's scenes in their plainest working form, built the way the engine loads them: the game's
/// components on named objects, with the serialized fields the scripts read.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The mixer asset shared by the scenes.
    /// </summary>
    public static AudioMixer mixer;

    /// <summary>
    /// The input actions of the current scene and the methods they are wired to.
    /// </summary>
    public static Dictionary<string, Action<InputAction.CallbackContext>> actions = new Dictionary<string, Action<InputAction.CallbackContext>>();

    /// <summary>
    /// These numbers are used twice: as each object's layer and, shifted, as the controller's
    /// masks, so ground layer 6 becomes mask 1 &lt;&lt; 6 = 64.
    /// </summary>
    const int groundLayer = 6;
    const int wallLayer = 7;
    const int hoverboardLayer = 8;

    public static void Register()
    {
        // A new mixer on every Register, so volumes set before an earlier Program.Start are not
        // carried into the next run.
        mixer = new AudioMixer();
        Add("MainMenu", () => Sound(Make("MainMenu").AddComponent<MainMenu>().gameObject));
        Add("PlayMenu", () => Make("Menu").AddComponent<GameMenu>());
        Add("Options", Options);
        Add("HallOfFame", HallOfFame);
        Add("Demo Level", DemoLevel);
        Add("Frozen", () => Make("Menu").AddComponent<GameMenu>());
        // Login builds nothing, so show prints only the scene line there.
        Add("Login", () => { });
    }

    static void Add(string name, Action build)
    {
        Engine.Register(name, () =>
        {
            // Without this, commands would still reach the controller of the scene just left;
            // menus wire no actions, so Act finds none and move, jump, axe, board and pause do
            // nothing there.
            actions.Clear();
            build();
        });
    }

    /// <summary>
    /// Sets a [SerializeField] field the way the engine's serializer does.
    /// </summary>
    public static void Serialize(object component, string field, object value)
    {
        // Instance | NonPublic finds only private or protected fields declared on the component's
        // own runtime type; a misspelt name gives null and SetValue then throws a
        // NullReferenceException.
        component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(component, value);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject gameObject = new GameObject(name);
        // A null parent leaves the object at the root, and x and y are then world coordinates;
        // otherwise they are offsets from the parent.
        gameObject.transform.SetParent(parent);
        gameObject.transform.localPosition = new Vector3(x, y, 0);
        return gameObject;
    }

    static BoxCollider2D Box(GameObject gameObject, float width, float height, int layer = 0, bool trigger = false)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        // The layer is set on the whole object, so every collider on it shares it; the default 0
        // matches none of the controller's masks.
        gameObject.layer = layer;
        return box;
    }

    static TextMeshProUGUI Text(string name, Transform parent, string text)
    {
        TextMeshProUGUI textMesh = Make(name, parent).AddComponent<TextMeshProUGUI>();
        textMesh.text = text;
        return textMesh;
    }

    static void Sound(GameObject gameObject)
    {
        gameObject.AddComponent<SoundController>().audioMixer = mixer;
    }

    static void Options()
    {
        Make("Menu").AddComponent<GameMenu>();
        OptionsMenu options = Make("Options").AddComponent<OptionsMenu>();
        options.audioMixer = mixer;
        // The resolution dropdown starts with no options, so Program.Shown falls back to printing
        // its index.
        Serialize(options, "resolutionDropdown", Make("ResolutionDropdown").AddComponent<TMP_Dropdown>());
        TMP_Dropdown quality = Make("QualityDropdown").AddComponent<TMP_Dropdown>();
        // Program.Shown prints options[value], so a quality value of 2 shows "High".
        quality.options.AddRange(new[] { "Low", "Medium", "High" });
        Serialize(options, "qualityDropdown", quality);
        Serialize(options, "musicSlider", Make("MusicSlider").AddComponent<Slider>());
        Serialize(options, "soundSlider", Make("SoundSlider").AddComponent<Slider>());
    }

    // Rank, name, and a time group: hours, minutes, seconds and hundredths between ':' texts.
    static GameObject Row(string name, Transform parent)
    {
        // Program.Shown joins the Time texts with no spaces, because they have no children, but
        // joins the row's parts with spaces, so an empty row shows "- - --:--:--:--".
        GameObject row = Make(name, parent);
        Text("Rank", row.transform, "-");
        Text("Name", row.transform, "-");
        Transform time = Make("Time", row.transform).transform;
        foreach (string part in new[] { "Hours", ":", "Minutes", ":", "Seconds", ":", "Hundredths" })
        {
            Text(part, time, part == ":" ? ":" : "--");
        }
        return row;
    }

    static void HallOfFame()
    {
        GameObject list = Make("HallOfFame");
        // The row under the list is what HallOfFame gets as its playerScorePrefab; the player's
        // own row below sits at the root.
        Serialize(list.AddComponent<HallOfFame>(), "playerScorePrefab", Row("Row", list.transform));
        Serialize(Make("ThisPlayerScore").AddComponent<ThisPlayerScore>(), "thisPlayerScore", Row("PlayerRow", null));
        Make("Menu").AddComponent<GameMenu>();
    }

    static void DemoLevel()
    {
        // Its box is 2 high, so at y 1 its bottom is at 0, the top of the ground, which spans -1
        // to 0.
        GameObject player = Make("Player", null, 0, 1);
        player.tag = "Player";
        Box(player, 1, 2);
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        Animator animator = player.AddComponent<Animator>();
        PlayerController controller = player.AddComponent<PlayerController>();
        player.AddComponent<FailResist>();
        SoundEffects effects = player.AddComponent<SoundEffects>();
        // GroundCheck sits at the feet, 1 below centre, and the wall checks 0.6 to each side, just
        // past the box's half-width of 0.5.
        controller.groundCheck = Make("GroundCheck", player.transform, 0, -1).transform;
        controller.wallCheckRight = Make("WallCheckRight", player.transform, 0.6f, 0).transform;
        controller.wallCheckLeft = Make("WallCheckLeft", player.transform, -0.6f, 0).transform;
        controller.checkRadius = 0.2f;
        controller.whatIsGround = 1 << groundLayer;
        controller.whatIsWall = 1 << wallLayer;
        controller.whatIsHoverboard = 1 << hoverboardLayer;
        controller.speed = 5;
        controller.jumpForce = 12;
        controller.animator = animator;
        Serialize(controller, "playerActions", new InputActionAsset());

        GameObject board = Make("Hoverboard");
        board.tag = "Hoverboard";
        Box(board, 2, 0.3f, hoverboardLayer);
        Hoverboard hoverboard = board.AddComponent<Hoverboard>();
        // Anchors are children of the player, so they follow it: the board's is 0.3 behind, the
        // antenna's 1.3 above.
        hoverboard.hoverboardPos = Make("HoverboardAnchor", player.transform, -0.3f, 0).transform;
        hoverboard.hoverTime = 2;
        Serialize(hoverboard, "player", player);
        Serialize(controller, "hoverboardObj", board);

        GameObject antenna = Make("Antenna");
        Antenna antennaScript = antenna.AddComponent<Antenna>();
        antennaScript.antennaCollider = Box(antenna, 0.2f, 0.6f);
        antennaScript.antenna = Make("AntennaAnchor", player.transform, 0, 1.3f).transform;
        antennaScript.antennaLeft = Make("AntennaLeft", player.transform, -0.4f, 1.3f).transform;
        antennaScript.antennaRight = Make("AntennaRight", player.transform, 0.4f, 1.3f).transform;
        antennaScript.animator = animator;
        Serialize(antennaScript, "player", player);
        Serialize(hoverboard, "antenna", antenna);

        // The ledges' tops let the player stand exactly at the frost bands' boundaries.
        Box(Make("Ground", null, 0, -0.5f), 100, 1, groundLayer);
        // The wall is centred at 105 and 210 high, so it spans 0 to 210; the finish box, 2 high at
        // 212, spans 211 to 213 just above it.
        Box(Make("Wall", null, 10, 105), 2, 210, wallLayer);
        foreach (int height in new[] { 100, 150, 200 })
        {
            // A ledge for height h has its top at h - 1, so a player standing on it has its centre
            // at h: Ledge100's top is 99 and the player is at 100.
            Box(Make("Ledge" + height, null, 6, height - 1.5f), 4, 1, groundLayer);
        }
        GameObject finish = Make("Finish", null, 10, 212);
        // Finish and the death zone are triggers, so the player passes into them and
        // OnTriggerEnter2D fires instead of a collision.
        Box(finish, 2, 2, 0, true);
        finish.AddComponent<Finish>();
        GameObject deathZone = Make("DeathZone", null, 0, -20);
        Box(deathZone, 200, 2, 0, true);
        // The respawn point is the player's starting place, (0, 1).
        Serialize(deathZone.AddComponent<DeathZone>(), "respawnPoint", Make("RespawnPoint", null, 0, 1).transform);
        foreach (string tag in new[] { "FailResist", "FailResist2" })
        {
            // The markers are tagged with their own names, at x -5 and heights 30 and 60; they are
            // solid boxes on layer 0.
            GameObject marker = Make(tag, null, -5, tag == "FailResist" ? 30 : 60);
            marker.tag = tag;
            Box(marker, 1, 1);
        }

        GameObject canvas = Make("Canvas");
        JumpFall jumpFall = canvas.AddComponent<JumpFall>();
        Timer timer = canvas.AddComponent<Timer>();
        Frost frost = canvas.AddComponent<Frost>();
        jumpFall.displayJumps = Text("JumpsText", canvas.transform, "Jumps: 0");
        jumpFall.displayFalls = Text("FailsText", canvas.transform, "Fails: 0");
        Serialize(jumpFall, "player", player);
        Serialize(jumpFall, "deathZone", deathZone);
        Transform clock = Make("Timer", canvas.transform).transform;
        timer.displayHours = Text("Hours", clock, "00");
        // The three ":" texts share a name; the clock's children have no children, so show prints
        // them as one run such as 00:00:00:00.
        Text(":", clock, ":");
        timer.displayMins = Text("Minutes", clock, "00");
        Text(":", clock, ":");
        timer.displaySecs = Text("Seconds", clock, "00");
        Text(":", clock, ":");
        timer.displayMS = Text("Hundredths", clock, "00");
        frost.slider = Make("FrostSlider", canvas.transform).AddComponent<Slider>();
        frost.frostMax = 100;
        // Frost gets the player twice: as its Rigidbody2D and as its GameObject.
        Serialize(frost, "player", body);
        Serialize(frost, "playerObj", player);
        controller.frost = frost;
        Serialize(controller, "canvas", canvas);
        GameObject pause = Make("PauseMenu", canvas.transform);
        PauseMenu pauseMenu = pause.AddComponent<PauseMenu>();
        pauseMenu.pauseMenu = Make("PausePanel", pause.transform);
        Text("PausedText", pauseMenu.pauseMenu.transform, "Paused");

        Make("Cursor").AddComponent<CustomCursor>();
        GameObject camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject sounds = Make("Sounds");
        foreach (string source in new[] { "run", "iceaxe", "land", "antenna", "landingOnHoverboard" })
        {
            // Each source object is named after the SoundEffects field it fills, so a name here
            // must match that field.
            Serialize(effects, source, Make(source, sounds.transform).AddComponent<AudioSource>());
        }
        Sound(sounds);
        // It must stay the last object made here.
        Make("DataPersistenceManager").AddComponent<DataPersistenceManager>();

        // These keys are the names Program.Act looks up for move, jump, axe, board and pause.
        actions["Move"] = controller.Move;
        actions["Jump"] = controller.Jump;
        actions["IceAxe"] = controller.IceAxe;
        actions["Hoverboard"] = hoverboard.MoveHoverboard;
        actions["Pause"] = pauseMenu.PauseGame;
    }
}

// Stand-in for the Unity engine, not the engine itself: only the members that the game's scripts and
// the example host call, each doing the plain thing its name says. Nothing is drawn and physics does
// not simulate: bodies move only when code or the host moves them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object reads as false, as in the engine.
        public static implicit operator bool(Object obj)
        {
            return (object)obj != null && !obj.destroyed;
        }

        // Clones the object with its components and children under parent, keeping its local position.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Copied behaviours get Awake and Start at the next Frame here, whereas Unity calls
            // Awake inside Instantiate for an active copy.
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.active = original.active;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copy.Attach((Component)component.MemberwiseClone());
            }
            copy.transform.rotation = original.transform.rotation;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            foreach (Transform child in original.transform.children.ToArray())
            {
                Instantiate(child.gameObject, copy.transform);
            }
            return copy;
        }

        // Destroys a GameObject with its components and children.
        public static void Destroy(Object obj)
        {
            // Acts at once and only on a GameObject, since a component fails the cast, whereas
            // Unity also destroys components and does so at the end of the frame; no OnDestroy is
            // sent here.
            obj.destroyed = true;
            GameObject gameObject = (GameObject)obj;
            gameObject.transform.SetParent(null);
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            foreach (Component c in gameObject.components)
            {
                c.destroyed = true;
            }
            Engine.objects.Remove(gameObject);
        }

        // Active objects of the current scene, and their components, of type T.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Engine.objects.Where(g => g.activeInHierarchy))
            {
                if (g is T t)
                {
                    found.Add(t);
                }
                found.AddRange(g.components.OfType<T>());
            }
            return found.ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal bool active = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && !destroyed && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag; unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
        }

        /// <summary>
        /// Awake waits for the next Wake here, while Unity calls it inside AddComponent on an
        /// active object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.awoken = false;
                behaviour.started = false;
                Engine.behaviours.Add(behaviour);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls the method of that name on every behaviour of this object that has one.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Call(behaviour, methodName, value);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        // Calls the method after that many seconds of game time.
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public bool IsInvoking(string methodName)
        {
            return Engine.invokes.Any(i => i.Item1 == this && i.Item2 == methodName);
        }

        // A method that returns void is run once, there and then, as the engine does.
        public void StartCoroutine(string methodName)
        {
            // A method returning IEnumerator only builds its enumerator here, so none of its body
            // runs, unlike Unity, which steps through it.
            Engine.Call(this, methodName, null);
        }

        // Nothing is left running by StartCoroutine, so there is nothing to stop.
        public void StopCoroutine(string methodName)
        {
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion rotation;
        public Transform parent;
        internal List<Transform> children = new List<Transform>();

        // Relative to the parent, so children move with it.
        public Vector3 position
        {
            // Adds the parent's position only, so parent rotation and scale are ignored, unlike
            // Unity's Transform.
            get => parent ? parent.position + localPosition : localPosition;
            set => localPosition = parent ? value - parent.position : value;
        }

        public int childCount => children.Count;

        public Transform GetChild(int index)
        {
            return children[index];
        }

        // Keeps the world position, as the engine does by default.
        public void SetParent(Transform parent)
        {
            Vector3 world = position;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            position = world;
        }

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        // Equal when closer than 0.00001, as in the engine.
        public static bool operator ==(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
        }

        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);

        public override bool Equals(object other) => other is Vector3 v && this == v;

        public override int GetHashCode() => (x, y, z).GetHashCode();

        /// <summary>
        /// Drops z and prints at most two decimals, while Unity's Vector3 prints all three
        /// components.
        /// </summary>
        public override string ToString() => ((Vector2)this).ToString();
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { eulerAngles = new Vector3(x, y, z) };
        }
    }

    public static class Mathf
    {
        // Halves go to the even number, as in the engine.
        public static float Round(float f) => MathF.Round(f);

        public static float Min(float a, float b) => MathF.Min(a, b);
    }

    public static class Time
    {
        public static float timeScale = 1;

        // Game time in seconds since the run started; it stands still while timeScale is 0.
        public static float time;

        /// <summary>
        /// A fixed 0.02 s step scaled by timeScale, while in Unity it follows the real frame time.
        /// </summary>
        public static float deltaTime => Engine.step * timeScale;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public enum RigidbodyConstraints2D
    {
        FreezeRotation = 4,
        FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = value;
        }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        // The first enabled collider on a layer in the mask whose box touches the circle.
        public static Collider2D OverlapCircle(Vector2 point, float radius, LayerMask layerMask)
        {
            // Only box colliders are tested, axis-aligned at the transform position; Unity also
            // tests other shapes and applies offset, rotation and scale.
            foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
            {
                Vector3 centre = box.transform.position;
                float dx = Math.Max(Math.Abs(point.x - centre.x) - box.size.x / 2, 0);
                float dy = Math.Max(Math.Abs(point.y - centre.y) - box.size.y / 2, 0);
                if (box.enabled && (layerMask.value & 1 << box.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius)
                {
                    return box;
                }
            }
            return null;
        }

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }

        // Stand-in only, not engine API: the host makes two colliders touch.
        public static void Touch(Collider2D a, Collider2D b)
        {
            if (!a.enabled || !b.enabled || ignored.Contains((a, b)))
            {
                return;
            }
            if (a.isTrigger || b.isTrigger)
            {
                a.gameObject.SendMessage("OnTriggerEnter2D", b);
                b.gameObject.SendMessage("OnTriggerEnter2D", a);
                return;
            }
            a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
            b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => parameters[name] = value;

        public float GetFloat(string name) => parameters.TryGetValue(name, out object value) ? (float)value : 0;

        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;

        /// <summary>
        /// Makes no sound and isPlaying stays true from then on, while in Unity it turns false when
        /// the clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // This camera maps the screen to the world one to one.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class Input
    {
        public static Vector3 mousePosition;

        // Stand-in only: set by the host; the button held down in this frame, -1 for none.
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static int buttonDown = -1;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

        public static bool GetMouseButtonDown(int button) => button == buttonDown;
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public struct Resolution
    {
        public int width;
        public int height;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed list here, where Unity reports the display's supported modes.
        /// </summary>
        public static Resolution[] resolutions =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 },
            new Resolution { width = 2560, height = 1440 }
        };
        public static bool fullScreen = true;
        public static int width = 1920;
        public static int height = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int index) => level = index;

        public static int GetQualityLevel() => level;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json also writes public properties and skips private SerializeField fields,
        /// which Unity's JsonUtility does the other way round.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Application
    {
        static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ClimbingGame");

        // A folder of the user's; a test may point it elsewhere.
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(path).FullName;
            set => path = value;
        }

        // Tells every live behaviour, then ends the run.
        public static void Quit()
        {
            foreach (MonoBehaviour behaviour in Engine.behaviours.Where(b => b.gameObject.activeInHierarchy).ToArray())
            {
                Engine.Call(behaviour, "OnApplicationQuit", null);
            }
            Engine.quit = true;
        }
    }

    // Keys are kept in a file under persistentDataPath, written by Save.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> keys;

        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Keys => keys ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        internal static void Reload() => keys = null;

        public static float GetFloat(string key) => Keys.TryGetValue(key, out string value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;

        public static int GetInt(string key) => Keys.TryGetValue(key, out string value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;

        public static string GetString(string key, string defaultValue) => Keys.TryGetValue(key, out string value) ? value : defaultValue;

        public static void SetFloat(string key, float value) => Keys[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void SetInt(string key, int value) => Keys[key] = value.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// Only Save writes the file here; Unity also writes PlayerPrefs when the application
        /// quits.
        /// </summary>
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(Keys));
    }

    // Stand-in only, not engine API: the host's side of the frame loop and of scene loading.
    public static class Engine
    {
        public const float step = 0.02f;
        public static bool quit;
        public static string scene;
        internal static string pending;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<(MonoBehaviour, string, float)> invokes = new List<(MonoBehaviour, string, float)>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void Register(string name, Action build)
        {
            scenes[name] = build;
        }

        // A new run: the state a fresh start of the program has, then the first scene.
        public static void Start(string name)
        {
            quit = false;
            Time.timeScale = 1;
            Time.time = 0;
            Input.axes.Clear();
            Input.buttonDown = -1;
            Cursor.visible = true;
            PlayerPrefs.Reload();
            LootLocker.Requests.LootLockerSDKManager.session = null;
            Load(name);
        }

        // The current scene's objects go and the one registered under that name is built.
        static void Load(string name)
        {
            // Old objects are only flagged destroyed, with none of the OnDisable or OnDestroy
            // calls Unity sends when a scene unloads.
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            pending = null;
            scene = name;
            if (!scenes.TryGetValue(name, out Action build))
            {
                throw new ArgumentException("no scene " + name);
            }
            build();
            Wake();
        }

        internal static void LoadScene(string name)
        {
            pending = name;
        }

        // Awake, then Start, of the behaviours that have not had them, in the order they were created.
        static void Wake()
        {
            foreach (MonoBehaviour behaviour in behaviours.ToArray().Where(b => !b.awoken && b.gameObject.activeInHierarchy))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray().Where(b => b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy))
            {
                behaviour.started = true;
                Call(behaviour, "Start", null);
            }
        }

        // One frame: FixedUpdate, Update, due invokes, then a pending scene load.
        public static void Frame()
        {
            Time.time += Time.deltaTime;
            Wake();
            // FixedUpdate runs exactly once per frame here; Unity may run it zero or several times
            // a frame.
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in behaviours.ToArray().Where(b => b.started && b.enabled && b.gameObject.activeInHierarchy))
                {
                    Call(behaviour, message, null);
                }
            }
            foreach ((MonoBehaviour, string, float) due in invokes.Where(i => i.Item3 <= Time.time).ToArray())
            {
                invokes.Remove(due);
                if (due.Item1)
                {
                    Call(due.Item1, due.Item2, null);
                }
            }
            Input.buttonDown = -1;
            if (pending != null)
            {
                Load(pending);
            }
        }

        internal static void Call(object target, string methodName, object value)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }
}

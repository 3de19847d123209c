// Stand-in for the engine's packages (UI, audio, scene management, Input System, TextMeshPro), not the
// packages themselves: only the members that the game's scripts and the example host call.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.Audio
{
    // Stores the exposed floats.
    public class AudioMixer : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            floats[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            return floats.TryGetValue(name, out value);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }
    }
}

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase
    {
        Started,
        Performed,
        Canceled
    }

    public class InputAction
    {
        public struct CallbackContext
        {
            InputActionPhase phase;
            object value;

            // Stand-in only: the host makes the context for a phase and a value.
            public CallbackContext(InputActionPhase phase, object value)
            {
                this.phase = phase;
                this.value = value;
            }

            public bool performed => phase == InputActionPhase.Performed;

            public T ReadValue<T>() where T : struct => value is T t ? t : default;
        }
    }

    public class InputActionAsset : Object
    {
        public string bindingOverrides;

        public void LoadBindingOverridesFromJson(string json)
        {
            bindingOverrides = json;
        }
    }
}

namespace TMPro
{
    using UnityEngine;

    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
        public List<string> options = new List<string>();

        public void ClearOptions() => options.Clear();

        public void AddOptions(List<string> options) => this.options.AddRange(options);

        // Nothing is drawn: the shown value is read from value and options when asked for.
        public void RefreshShownValue()
        {
        }
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}

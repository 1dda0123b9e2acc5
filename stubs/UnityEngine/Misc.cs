// A stand-in for the Unity engine: time, input, logging, animation, sound, camera, materials,
// stored preferences, scene loading, inspector attributes and UI text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame here lasts exactly 0.02 s, whereas Unity's deltaTime varies with the frame
        /// rate.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time => (float)Engine.time;
    }

    public enum KeyCode { Space, UpArrow, DownArrow, RightArrow, LeftArrow }

    /// <summary>The host presses and releases keys and clicks; edges last one frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static bool clicked;

        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }
        public static void Click() { clicked = true; }
        internal static void EndFrame() { down.Clear(); up.Clear(); clicked = false; }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => button == 0 && clicked;
        public static bool GetButton(string name) => name == "Jump" && GetKey(KeyCode.Space);
        public static bool GetButtonDown(string name) => name == "Jump" && GetKeyDown(KeyCode.Space);

        public static float GetAxisRaw(string name) =>
            name == "Vertical" ? Axis(KeyCode.UpArrow, KeyCode.DownArrow) : name == "Horizontal" ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow) : 0;
        /// <summary>
        /// No smoothing is applied: Unity's GetAxis eases toward the raw value, while here it
        /// equals GetAxisRaw at once.
        /// </summary>
        public static float GetAxis(string name) => GetAxisRaw(name);
        static float Axis(KeyCode plus, KeyCode minus) => (GetKey(plus) ? 1 : 0) - (GetKey(minus) ? 1 : 0);
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing; Unity shows the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>Keeps parameters and the played state for the host to read. A clip event given by the
    /// host sends its message once, a while after its trigger is first set.</summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        Dictionary<string, (string message, float delay)> events = new Dictionary<string, (string, float)>();
        public string state;

        internal override Component Clone()
        {
            var copy = (Animator)base.Clone();
            copy.parameters = new Dictionary<string, bool>(parameters);
            copy.events = new Dictionary<string, (string, float)>(events);
            return copy;
        }

        public void AddEvent(string trigger, string message, float delay) { events[trigger] = (message, delay); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
        public void Play(string stateName) { state = stateName; }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            if (events.Remove(name, out var e))
                foreach (Component c in gameObject.components)
                    if (c is MonoBehaviour mb) mb.Invoke(e.message, e.delay);
        }
    }

    public class AudioSource : Behaviour
    {
        public int plays;
        public void Play() { plays++; }
    }

    public class Camera : Behaviour
    {
        /// <summary>The active Camera on an object tagged MainCamera.</summary>
        public static Camera main => Engine.objects.Find(go => go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null)?.GetComponent<Camera>();
    }

    public class Material
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        public void SetFloat(int nameID, float value) { floats[nameID] = value; }
        public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float value) ? value : 0;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public static class Shader
    {
        static readonly List<string> ids = new List<string>();
        public static int PropertyToID(string name)
        {
            if (!ids.Contains(name)) ids.Add(name);
            return ids.IndexOf(name);
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static bool HasKey(string key) => ints.ContainsKey(key);
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Loads at the end of the frame, by index or name in the host's build list.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.Request(sceneBuildIndex); }
        /// <summary>
        /// A name missing from the list gives index -1, which loads nothing and reports nothing;
        /// Unity logs an error instead.
        /// </summary>
        public static void LoadScene(string sceneName) { LoadScene(Array.IndexOf(Engine.scenes, sceneName)); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

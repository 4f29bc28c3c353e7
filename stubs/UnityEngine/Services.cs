// Stands in for the Unity engine (not the real one): Time, Input, Application, PlayerPrefs, Debug.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        // The frame step times timeScale; set by Engine.Frame.
        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        // The scaled clock.
        public static float time
        {
            get { return (float)Engine.clock; }
        }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    // Set by the host for one frame (Engine.PressKey, Engine.ReleaseMouse; mousePosition directly).
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<int> mouseUp = new HashSet<int>();

        public static Vector3 mousePosition { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseUp.Contains(button);
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
        LinuxEditor
    }

    // Logs what it would do: "quit", "open url: {u}", "load level: {n}".
    public static class Application
    {
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static string loadedLevelName { get; internal set; } = "Main";

        public static void Quit()
        {
            Engine.quit = true;
            Engine.Log("quit");
        }

        public static void OpenURL(string url)
        {
            Engine.Log("open url: " + url);
        }

        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            Engine.Log("load level: " + name);
        }
    }

    // In memory, as a fresh install; Engine.Reset clears it.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message == null ? "Null" : message.ToString());
        }
    }
}

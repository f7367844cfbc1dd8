// Stand-in for the Unity engine's runtime services: Time, Input, Application (scene loads), Cursor
// and Debug, driven by the Engine's frame loop.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public enum KeyCode { Return, Space, Escape, Tab }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>True in the one frame after the host presses the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool anyKeyDown { get { return down.Count > 0; } }
    }

    public enum SystemLanguage { English, Japanese }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static SystemLanguage systemLanguage
        {
            get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
        }

        /// <summary>The scene is replaced at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.loading = name; }
        public static void LoadLevelAsync(string name) { Engine.loading = name; }
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState;
    }

    /// <summary>The engine's console is not the player's screen: only errors are written, to stderr.</summary>
    public static class Debug
    {
        public static void Log(object message) { }
        public static void LogWarning(object message) { }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }
}

// Stand-in for Unity's runtime state: Time, Input (with host calls to press keys and set axes),
// Cursor, Screen, QualitySettings, PlayerPrefs (in memory) and Debug. Plain static state.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
        public static float time => (float)Engine.clock;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static string inputString { get; set; } = "";

        /// <summary>Host call: the key is down during the next Step only.</summary>
        public static void Press(KeyCode key) => down.Add(key);

        /// <summary>Host call: GetAxis returns this value until it is set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// True only in the step the key was pressed, while Unity's GetKey stays true for every
        /// frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);
        /// <summary>
        /// An axis that was never set gives 0 here; Unity throws an ArgumentException for an axis
        /// its Input Manager does not define.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0f;

        internal static void EndOfFrame()
        {
            down.Clear();
            inputString = "";
        }

        internal static void Reset()
        {
            EndOfFrame();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        static bool full = true, pendingFull = true;

        public static int width = 1920, height = 1080;
        /// <summary>
        /// The window's size here; in windowed mode Unity gives the desktop's resolution.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = width, height = height };

        /// <summary>A change takes effect at the end of the frame, as in Unity.</summary>
        public static bool fullScreen { get => full; set => pendingFull = value; }

        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
            pendingFull = fullscreen;
        }

        internal static void EndOfFrame() => full = pendingFull;

        internal static void Reset()
        {
            full = pendingFull = true;
            width = 1920;
            height = 1080;
        }
    }

    public enum ShadowQuality { Disable, HardOnly, All }
    public enum ShadowResolution { Low, Medium, High, VeryHigh }

    public static class QualitySettings
    {
        static int level;
        public static int shadowCascades, vSyncCount, masterTextureLimit, antiAliasing, maximumLODLevel;
        public static float shadowDistance, lodBias;
        public static ShadowQuality shadows;
        public static ShadowResolution shadowResolution;

        public static int GetQualityLevel() => level;
        /// <summary>
        /// Only stores the index; Unity also applies that level's shadow, texture and other
        /// settings.
        /// </summary>
        public static void SetQualityLevel(int index) => level = index;

        internal static void Reset()
        {
            level = 3;
            shadowCascades = 4;
            shadowDistance = 150;
            shadows = ShadowQuality.All;
            shadowResolution = ShadowResolution.High;
            vSyncCount = 1;
            masterTextureLimit = 0;
            antiAliasing = 2;
            lodBias = 1;
            maximumLODLevel = 0;
        }

        static QualitySettings() => Reset();
    }

    /// <summary>Typed values in memory; a value read as another type gives the default.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out var v) && v is T t ? t : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        /// <summary>
        /// Draws nothing; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}

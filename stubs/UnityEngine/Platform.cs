// Stand-in for the Unity engine: random numbers, input, the platform, saved preferences and
// scene loading. The host sets the input and the platform for each frame.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Random
    {
        private static System.Random Source { get; set; } = new System.Random();

        public static float value
        {
            get { return (float)Source.NextDouble(); }
        }

        public static void InitState(int seed)
        {
            Source = new System.Random(seed);
        }

        /// <summary>
        /// An int from min to max - 1.
        /// </summary>
        public static int Range(int min, int max)
        {
            return Source.Next(min, max);
        }
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Keys held, keys pressed in this frame, the tilt and the touches, as the host set them.
    /// </summary>
    public static class Input
    {
        public static HashSet<string> Held { get; } = new HashSet<string>();
        public static HashSet<string> Pressed { get; } = new HashSet<string>();
        public static List<Touch> Touches { get; } = new List<Touch>();
        public static Vector3 acceleration { get; set; }

        public static int touchCount
        {
            get { return Touches.Count; }
        }

        public static bool GetKey(string name)
        {
            return Held.Contains(name);
        }

        public static bool GetKeyDown(string name)
        {
            return Pressed.Contains(name);
        }

        public static Touch GetTouch(int index)
        {
            return Touches[index];
        }

        /// <summary>
        /// Presses and touches last one frame.
        /// </summary>
        internal static void EndFrame()
        {
            Pressed.Clear();
            Touches.Clear();
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android,
        IPhonePlayer,
        WP8Player
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static int targetFrameRate { get; set; }
    }

    /// <summary>
    /// Keeps its values in a plain text file in the working directory, read at first use and
    /// written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string Path = "PlayerPrefs.txt";
        private static Dictionary<string, int> Values { get; } = File.Exists(Path)
            ? File.ReadAllLines(Path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(Path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Takes effect after the frame that calls it.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            EngineHost.Pending = sceneName;
        }
    }
}

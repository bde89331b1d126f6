// Engine stand-in: time, input, preferences, screen, application, log and the plain components
// the scripts use, in place of the game engine that is not in the project.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Game time: scaled by timeScale.</summary>
        public static float time, deltaTime, timeScale = 1;
        /// <summary>Not scaled.</summary>
        public static float realtimeSinceStartup;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>The top is excluded.</summary>
        public static int Range(int min, int max) => random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
        public static float value => (float)random.NextDouble();
    }

    /// <summary>Integer preferences, written to a file on Save and read at the start.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values = new Dictionary<string, int>();
        static string path;

        internal static void Load(string file)
        {
            path = file;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] kv = line.Split('=');
                if (kv.Length == 2 && int.TryParse(kv[1], out int v)) values[kv[0]] = v;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);

        public static void Save()
        {
            if (path != null) File.WriteAllLines(path, values.Select(kv => kv.Key + "=" + kv.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Screen
    {
        /// <summary>Set by the host.</summary>
        public static int width = 1280, height = 720;
    }

    public static class Application
    {
        public static int loadedLevel;
        public static bool isLoadingLevel;
        internal static int pendingLevel = -1;

        /// <summary>Scene n replaces the current one at the end of the frame.</summary>
        public static void LoadLevel(int n)
        {
            pendingLevel = n;
            isLoadingLevel = true;
        }

        public static void Quit()
        {
            Console.WriteLine("[app] quit");
            Engine.quit = true;
        }

        public static void OpenURL(string url) => Console.WriteLine("[app] open address " + url);
    }

    /// <summary>Keys by name, fed by the host: held for one frame, then up for the next.</summary>
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), up = new HashSet<string>();

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyUp(string name) => up.Contains(name);

        /// <summary>Holds the key for the next frame; it is released in the frame after.</summary>
        public static void Press(string name) => held.Add(name);

        internal static void NextFrame()
        {
            up = new HashSet<string>(held);
            held.Clear();
        }

        internal static void Clear()
        {
            held.Clear(); up.Clear();
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#} x {height:0.#})";
    }

    public class Texture2D : Object
    {
        public int width, height;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors) => pixels = colors;
        public void Apply() { }
    }

    /// <summary>What was drawn in the frame, kept for the host's `look`.</summary>
    public static class GUI
    {
        public static List<KeyValuePair<Rect, Texture2D>> drawn = new List<KeyValuePair<Rect, Texture2D>>();
        public static void DrawTexture(Rect position, Texture2D image) => drawn.Add(new KeyValuePair<Rect, Texture2D>(position, image));
    }

    public class WaitForSeconds
    {
        public float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    /// <summary>There is no network here: every request ends with an error.</summary>
    public class WWW
    {
        public string url;
        public string error => "no network in the engine stand-in";
        public WWW(string url) { this.url = url; }
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collider collider;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public float playbackSpeed = 1;
        public void Play() => isPlaying = true;
    }

    public class Light : Component
    {
        public float intensity = 1;
    }

    public class Material
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }
}

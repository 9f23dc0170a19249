// Stand-in for the Unity engine: screen, time, input, application, prefs, resources, log and GL, fed by the player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Always 1024 by 768 here, where Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1024; } }
        public static int height { get { return 768; } }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static int touchCount { get { return Player.touches.Length; } }
        public static Touch[] touches { get { return (Touch[])Player.touches.Clone(); } }
        public static Vector3 mousePosition { get { return Player.mouse; } }
        public static Touch GetTouch(int index) { return Player.touches[index]; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Player.mouseUp; }
        /// <summary>
        /// Only Escape is answered; every other key reads as not pressed, unlike Unity.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && Player.escape; }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.CurrentDirectory, "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(int index) { Player.nextLevel = index; }
        /// <summary>
        /// Prints the address instead of opening it, as Unity would.
        /// </summary>
        public static void OpenURL(string url) { Player.Print("url " + url); }

        public static void Quit()
        {
            Player.Print("quit");
            Player.quitting = true;
        }
    }

    // Kept as "key=value" lines in prefs.txt under persistentDataPath.
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string FileName { get { return Path.Combine(Application.persistentDataPath, "prefs.txt"); } }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FileName) ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            int v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            // The file is rewritten on each SetInt, whereas Unity keeps changes until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(FileName, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

        // The host registers a prefab: it leaves the scene and is only copied by Instantiate.
        public static void AddPrefab(GameObject prefab)
        {
            foreach (Transform t in prefab.GetComponentsInChildren<Transform>())
            {
                Player.scene.Remove(t.gameObject);
                Player.behaviours.RemoveAll(b => b.gameObject == t.gameObject);
            }
            prefabs[prefab.name] = prefab;
        }

        public static Object Load(string path)
        {
            if (prefabs.ContainsKey(path)) return prefabs[path];
            string file = Path.Combine(root, path), name = Path.GetFileName(path);
            foreach (string ext in new[] { ".xml", ".txt" })
                if (File.Exists(file + ext)) return new TextAsset { name = name, text = File.ReadAllText(file + ext) };
            if (File.Exists(file + ".png")) return new Texture2D { name = name };
            if (!File.Exists(file + ".wav")) return null;
            byte[] b = File.ReadAllBytes(file + ".wav");
            int i = 12;
            while (Encoding.ASCII.GetString(b, i, 4) != "data") i += 8 + BitConverter.ToInt32(b, i + 4);
            return new AudioClip { name = name, length = (float)BitConverter.ToInt32(b, i + 4) / BitConverter.ToInt32(b, 28) };
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Player.Print("log " + message); }
        public static void LogError(object message) { Player.Print("error " + message); }
    }

    public static class GL
    {
        public const int QUADS = 7;
        internal static List<Vector3> vertices = new List<Vector3>();
        /// <summary>
        /// These GL calls draw nothing, unlike Unity's; Vertex only records the point for Player's
        /// show.
        /// </summary>
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { vertices.Add(v); }
    }
}

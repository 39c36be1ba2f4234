// Stand-in for the Unity engine: time, input, application, saved preferences, logging, camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode { A, D, W, S, LeftArrow, RightArrow, UpArrow, DownArrow }

    /// <summary>What the host set for the current frame.</summary>
    public static class Input {
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        /// <summary>
        /// Any button index gives the same host-set flag here, unlike Unity, which reports each
        /// mouse button on its own.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => Engine.mouseDown;
        public static bool GetMouseButtonUp(int button) => Engine.mouseUp;
    }

    public static class Application {
        public static int loadedLevel { get; internal set; }

        /// <summary>The load happens at the end of the frame.</summary>
        public static void LoadLevel(int index) => Engine.request = index;
        public static void LoadLevel(string name) => Engine.request = Engine.SceneIndex(name);
        /// <summary>
        /// The stub only prints the address, while Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class Handheld {
        public static void Vibrate() => Console.WriteLine("Vibrate");
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    /// <summary>Kept in memory and, when the host names a file, in it: one key=value a line.</summary>
    public static class PlayerPrefs {
        static readonly SortedDictionary<string, int> values = new();
        static string file;

        internal static void Open(string path) {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path).Where(l => l.Contains('='))) {
                var kv = line.Split('=', 2);
                values[kv[0].Trim()] = int.Parse(kv[1].Trim());
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value) {
            values[key] = value;
            // The stub rewrites the file on every set, while Unity writes prefs to disk at
            // PlayerPrefs.Save or on quit.
            if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class Camera : Behaviour {
        /// <summary>The active camera whose object is tagged MainCamera.</summary>
        public static Camera main =>
            Engine.objects.Where(o => o.CompareTag("MainCamera") && o.activeInHierarchy)
                .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }
}

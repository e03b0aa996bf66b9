// Stand-in for the Unity engine: its player loop, scene loading, touch input and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The loaded scene and its frames. The host registers a builder for each scene by name and
    /// runs the frames; a builder's new GameObjects stand in the scene, its prefabs do not.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static string pendingLevel;
        private static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();

        public static IEnumerable<GameObject> objects => scene;

        public static void Register(string level, Action builder)
        {
            builders[level] = builder;
        }

        /// <summary>A GameObject kept out of the scene, for Instantiate.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            scene.Remove(prefab);
            return prefab;
        }

        /// <summary>
        /// Awake then Start once on each behaviour before its first Update, Update on each
        /// behaviour of an active object, then a pending LoadLevel.
        /// </summary>
        public static void Frame()
        {
            List<Behaviour> behaviours = scene.SelectMany(o => o.components.OfType<Behaviour>()).ToList();
            List<Behaviour> fresh = behaviours.Where(started.Add).ToList();
            fresh.ForEach(b => Call(b, "Awake"));
            fresh.ForEach(b => Call(b, "Start"));
            behaviours.Where(b => b.gameObject.activeSelf).ToList().ForEach(b => Call(b, "Update"));
            if (pendingLevel != null)
            {
                scene.Clear();
                started.Clear();
                Application.loadedLevelName = pendingLevel;
                pendingLevel = null;
                builders[Application.loadedLevelName]();
            }
        }

        private static void Call(Behaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>The named scene replaces the loaded one at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            if (!Engine.builders.ContainsKey(name))
                throw new ArgumentException("No scene is registered as " + name);
            Engine.pendingLevel = name;
        }
    }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    /// <summary>The touches of the current frame, as the host sets them.</summary>
    public static class Input
    {
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
    }

    /// <summary>Kept in PlayerPrefs.txt in the working folder, one key=value a line.</summary>
    public static class PlayerPrefs
    {
        private const string path = "PlayerPrefs.txt";
        private static Dictionary<string, int> prefs;

        private static Dictionary<string, int> Prefs => prefs ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return Prefs.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Prefs[key] = value;
            File.WriteAllLines(path, Prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll()
        {
            Prefs.Clear();
            File.Delete(path);
        }
    }
}

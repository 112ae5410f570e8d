// Stand-in for the Unity editor/player host: the surface that only example/ and tests/ call (reset, build list, scene builder, prefabs, frames, input).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly List<string> log = new List<string>();
        static readonly List<Exception> exceptions = new List<Exception>();

        // The build list: index 0 is the start scene.
        public static string[] BuildList { get; set; } = new string[0];

        // Called with the scene name each time a scene is loaded; Awake/OnEnable of what it creates run after it returns.
        public static Action<string> SceneBuilder;

        public static bool EchoLog;

        // Every Debug.Log/LogError line (and every logged exception).
        public static List<string> Log
        {
            get { return log; }
        }

        // Exceptions thrown by callbacks and coroutines; Unity logs them and goes on, so does the stand-in.
        public static List<Exception> Exceptions
        {
            get { return exceptions; }
        }

        // Set by Application.Quit().
        public static bool QuitRequested { get; internal set; }

        // Fresh static state: objects, PlayerPrefs (memory only), time, scenes, prefabs, input, Random seed 0, defaults.
        public static void Reset()
        {
            Engine.Reset();
            PlayerPrefs.Clear();
            Resources.Reset();
            Input.Reset();
            GUI.Reset();
            Application.Reset();
            Screen.Reset();
            SystemInfo.Reset();
            Random.InitState(0);
            BuildList = new string[0];
            SceneBuilder = null;
            QuitRequested = false;
            log.Clear();
            exceptions.Clear();
        }

        // A GameObject outside every scene: never updated or found, survives scene loads, no lifecycle calls.
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.prefabRoot = true;
            return go;
        }

        public static void RegisterPrefab(string path, Object asset)
        {
            Resources.Register(path, asset);
        }

        public static void Frame(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Engine.RunFrame();
            }
        }

        public static void Wait(float seconds)
        {
            Frame((int)Math.Ceiling(seconds * 60.0 - 1e-6));
        }

        public static void SetTouches(params Touch[] touches)
        {
            Input.SetTouches(touches);
        }

        // PlayerPrefs' keys and values, sorted by key.
        public static SortedDictionary<string, string> PlayerPrefsContent()
        {
            return PlayerPrefs.Snapshot();
        }

        public static void ClickGui(string label)
        {
            GUI.Click(label);
        }
    }
}

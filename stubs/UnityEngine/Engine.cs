// The host side of the engine stand-in (not a Unity API): what the real Unity player does around the
// game's scripts. The host and the tests use it to reset the world, register and load scenes, run
// frames, feed the finger and keys, and read every printed console line.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static partial class Engine
    {
        /// <summary>Every console line so far (Debug.Log lines and the tagged `[scene]`, `[url]`, ... lines).</summary>
        public static readonly List<string> Output = new List<string>();

        /// <summary>Exceptions thrown by scripts (each also printed as `Type: message`, like Unity's console).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>The viewer watches the next rewarded video to its end (read by the Unity Ads stand-in).</summary>
        public static bool AdWatchNext;

        /// <summary>Set by Application.Quit: Run stops running frames.</summary>
        public static bool QuitRequested { get; private set; }

        /// <summary>The folder holding PlayerPrefs.</summary>
        public static string DataDir { get; private set; }

        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();

        /// <summary>Destroys everything (without messages) and resets time, input, screen (1920x1080),
        /// output, resources and the PlayerPrefs cache (reloaded from dataDir; null = a fresh temporary
        /// folder). Scene registrations are kept.</summary>
        public static void Reset(string dataDir = null)
        {
            ResetWorld();
            Time.Reset();
            s_FixedAccum = 0;
            Input.Reset();
            Screen.s_Width = 1920;
            Screen.s_Height = 1080;
            Output.Clear();
            Exceptions.Clear();
            AdWatchNext = false;
            QuitRequested = false;
            Resources.s_Assets.Clear();
            DataDir = Path.GetFullPath(dataDir ?? Path.Combine(Path.GetTempPath(), "unity-standin-" + Guid.NewGuid().ToString("N")));
            Directory.CreateDirectory(DataDir);
            PlayerPrefs.Load(DataDir);
        }

        /// <summary>`build` creates the scene's GameObjects; Awake/OnEnable reach them after it returns.</summary>
        public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }

        public static bool HasScene(string name) { return name != null && s_Scenes.ContainsKey(name); }

        /// <summary>= Application.LoadLevel: at once between frames, at the end of the frame during one.</summary>
        public static void LoadScene(string name) { RequestLoad(name, false); }

        /// <summary>The screen size in pixels (Screen.width/height).</summary>
        public static void SetScreen(int width, int height)
        {
            Screen.s_Width = width;
            Screen.s_Height = height;
        }

        /// <summary>Runs frames for that many seconds of game time (60 frames a second).</summary>
        public static void Run(float seconds)
        {
            int n = (int)Math.Round(seconds * 60.0);
            if (n < 1 && seconds > 0) n = 1;
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        /// <summary>Every console line goes through here: written to the console and kept in Output.</summary>
        public static void Print(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>One finger (screen pixels, origin bottom left); stays as set until changed. Each
        /// press and release is seen by at least one frame.</summary>
        public static void SetFinger(bool down, Vector2 screenPos) { Input.Feed(down, screenPos); }

        /// <summary>The finger's last requested state and position (what SetFinger last set).</summary>
        public static bool FingerDown { get { return Input.FingerDownQueued; } }
        public static Vector2 FingerPosition { get { return Input.FingerPosQueued; } }

        /// <summary>The key is down during the next frame only (GetKeyDown true then).</summary>
        public static void PressKey(KeyCode key) { Input.PressKey(key); }

        /// <summary>An asset Resources.Load finds by that path. A GameObject becomes a prefab (MakePrefab).</summary>
        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject go && !go.m_IsAsset) MakePrefab(go);
            Resources.s_Assets[path] = asset;
        }

        /// <summary>Makes a GameObject tree a prefab: out of the scene (not found, never updated, kept
        /// across loads), only there to be Instantiated. Call it before adding components.</summary>
        public static GameObject MakePrefab(GameObject root)
        {
            if (root.transform.m_Parent is null) SetAssetFlag(root, true);
            return root;
        }

        /// <summary>The scene's live GameObjects (active or not, prefabs excluded) in creation order.</summary>
        public static List<GameObject> SceneObjects()
        {
            var list = new List<GameObject>();
            foreach (GameObject go in s_GameObjects)
                if (!go.m_Destroyed && !go.m_IsAsset) list.Add(go);
            return list;
        }
    }
}

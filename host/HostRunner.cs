using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the game in the engine stand-in: registers every [Scene] builder, loads the first scene, and
/// carries out the host's commands (wait, press, move, release, key, ad watch, show, inspect), for the
/// console program and for the tests.
/// </summary>
public class HostRunner
{
    /// <summary>Resets the engine (screen size, PlayerPrefs folder; null = a fresh temporary one),
    /// registers all scenes and loads the first one (none when firstScene is null).</summary>
    public static HostRunner Start(int width = 1920, int height = 1080, string dataDir = null, string firstScene = "Splash")
    {
        Engine.Reset(dataDir);
        Engine.SetScreen(width, height);
        RegisterScenes();
        if (firstScene != null) Engine.LoadScene(firstScene);
        return new HostRunner();
    }

    static void RegisterScenes()
    {
        foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        {
            var attr = m.GetCustomAttribute<SceneAttribute>();
            if (attr != null) Engine.RegisterScene(attr.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
        }
    }

    /// <summary>Every printed line so far.</summary>
    public List<string> Output { get { return Engine.Output; } }

    /// <summary>Runs host command lines (one a line, `#` starts a comment line) and returns what they printed.</summary>
    public string Do(string commands)
    {
        int start = Output.Count;
        foreach (string raw in commands.Split('\n'))
        {
            if (Engine.QuitRequested) break;
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Execute(line);
        }
        return string.Join("\n", Output.Skip(start));
    }

    void Execute(string line)
    {
        string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
        string cmd = parts[0].ToLowerInvariant();
        string rest = parts.Length > 1 ? parts[1].Trim() : "";
        switch (cmd)
        {
            case "wait":
                if (TryFloat(rest, out float s)) Wait(s); else Bad(line);
                break;
            case "press":
            case "move":
                string[] xy = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (xy.Length == 2 && TryFloat(xy[0], out float x) && TryFloat(xy[1], out float y))
                {
                    if (cmd == "press") Press(x, y); else Move(x, y);
                }
                else if (rest.Length > 0) { if (cmd == "press") Press(rest); else Move(rest); }
                else Bad(line);
                break;
            case "release": Release(); break;
            case "key": Key(rest); break;
            case "ad":
                if (rest.ToLowerInvariant() == "watch") Engine.AdWatchNext = true; else Bad(line);
                break;
            case "show": string tree = Show(); if (tree.Length > 0) PrintLines(tree); break;
            case "inspect": PrintLines(Inspect(rest)); break;
            default: Bad(line); break;
        }
    }

    static void Bad(string line) { Engine.Print("[host] unknown command: " + line); }

    static void PrintLines(string text)
    {
        foreach (string l in text.Split('\n')) Engine.Print(l);
    }

    static bool TryFloat(string s, out float f)
    {
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);
    }

    /// <summary>Runs that many seconds of frames.</summary>
    public void Wait(float seconds) { Engine.Run(seconds); }

    /// <summary>Finger down at a screen point (pixels, origin bottom left).</summary>
    public void Press(float x, float y) { Engine.SetFinger(true, new Vector2(x, y)); }

    /// <summary>Finger down on the named active object (see ScreenPointOf); false when it can't be seen.</summary>
    public bool Press(string name)
    {
        Vector2? p = ScreenPointOf(name);
        if (p == null) return false;
        Press(p.Value.x, p.Value.y);
        return true;
    }

    /// <summary>The finger (down or not) moves to a screen point.</summary>
    public void Move(float x, float y) { Engine.SetFinger(Engine.FingerDown, new Vector2(x, y)); }

    public bool Move(string name)
    {
        Vector2? p = ScreenPointOf(name);
        if (p == null) return false;
        Move(p.Value.x, p.Value.y);
        return true;
    }

    /// <summary>Finger up where it is.</summary>
    public void Release() { Engine.SetFinger(false, Engine.FingerPosition); }

    /// <summary>A key down for the next frame (`escape` or `back` = the Android back key).</summary>
    public void Key(string name)
    {
        string n = (name ?? "").Trim();
        if (n.ToLowerInvariant() == "back") n = "Escape";
        if (Enum.TryParse(n, true, out KeyCode key)) Engine.PressKey(key);
        else Engine.Print("[host] unknown key: " + name);
    }

    /// <summary>The active object of that name.</summary>
    public GameObject Find(string name) { return GameObject.Find(name); }

    /// <summary>An object of the scene by name, active ones first, then inactive ones.</summary>
    public static GameObject FindAny(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go != null) return go;
        foreach (GameObject g in Engine.SceneObjects())
            if (g.name == name) return g;
        return null;
    }

    // ---- where a named object is on screen ----

    /// <summary>The GUI, tray and game cameras (when there), then every other camera from the top depth down.</summary>
    public static List<Camera> Cameras()
    {
        var list = new List<Camera>();
        void Add(Camera c) { if (c != null && !list.Contains(c)) list.Add(c); }
        GUICamera gui = Singleton<GUICamera>.Instance;
        if (gui != null) Add(gui.getCam() ?? gui.GetComponent<Camera>());
        SunbanCamera tray = Singleton<SunbanCamera>.Instance;
        if (tray != null) Add(tray.getCam());
        GameCamera game = Singleton<GameCamera>.Instance;
        if (game != null) Add(game.getCam() ?? game.GetComponent<Camera>());
        foreach (Camera c in Camera.allCameras.OrderByDescending(c => c.depth)) Add(c);
        return list;
    }

    /// <summary>The screen point of the named active object's collider (its centre, or points near it),
    /// seen through the first camera (see Cameras) whose ray there hits it; without a collider, its
    /// position seen by the first camera that has it on screen. Null (and a printed line) if none.</summary>
    public Vector2? ScreenPointOf(string name)
    {
        GameObject go = Find(name);
        if (go == null) { Engine.Print("[host] no active object named " + name); return null; }
        Collider col = go.GetComponent<Collider>() ?? go.GetComponentInChildren<Collider>();
        var targets = new List<Vector3>();
        if (col != null)
        {
            Bounds b = col.bounds;
            targets.Add(b.center);
            Vector3 e = b.extents * 0.5f;
            for (int i = 0; i < 8; i++)
                targets.Add(b.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
        }
        else targets.Add(go.transform.position);
        foreach (Camera cam in Cameras())
        {
            if (!cam.isActiveAndEnabled) continue;
            foreach (Vector3 t in targets)
            {
                Vector3 sp = cam.WorldToScreenPoint(t);
                if (sp.z <= 0 || !cam.pixelRect.Contains(sp)) continue;
                if (col != null && !col.Raycast(cam.ScreenPointToRay(sp), out RaycastHit hit, float.MaxValue)) continue;
                return new Vector2(sp.x, sp.y);
            }
        }
        Engine.Print("[host] " + name + " is not visible to any camera");
        return null;
    }

    // ---- show / inspect ----

    /// <summary>The active objects as an indented tree (two spaces a level) with world positions.</summary>
    public string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject go in Engine.SceneObjects())
            if (go.transform.parent == null && go.activeInHierarchy) ShowTree(go.transform, 0, sb);
        return sb.ToString().TrimEnd('\n');
    }

    static void ShowTree(Transform t, int depth, StringBuilder sb)
    {
        sb.Append(' ', depth * 2).Append(t.name).Append(' ').Append(Fmt(t.position)).Append('\n');
        foreach (Transform child in t)
            if (child.gameObject.activeInHierarchy) ShowTree(child, depth + 1, sb);
    }

    /// <summary>The public fields of the named object's components, `name = value`, under a
    /// `[Component]` line each; the first line gives the object, its state and world position.</summary>
    public string Inspect(string name)
    {
        GameObject go = FindAny(name);
        if (go == null) return "[host] no object named " + name;
        var sb = new StringBuilder();
        sb.Append(go.name).Append(go.activeInHierarchy ? " (active) " : " (inactive) ").Append(Fmt(go.transform.position));
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            sb.Append("\n  [").Append(c.GetType().Name).Append(']');
            if (c is Behaviour b && !b.enabled) sb.Append(" (disabled)");
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = f.GetValue(c);
                string shown = Fmt(v);
                sb.Append("\n    ").Append(f.Name).Append(" = ").Append(shown);
                // A plain object that prints as its type name (a food's Instance) shows its public fields.
                if (v != null && shown == v.GetType().ToString())
                    foreach (FieldInfo g in v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                        sb.Append("\n      ").Append(g.Name).Append(" = ").Append(Fmt(g.GetValue(v)));
            }
        }
        return sb.ToString();
    }

    static string F(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

    /// <summary>A field value as Inspect and Show print it.</summary>
    public static string Fmt(object v)
    {
        switch (v)
        {
            case null: return "null";
            case Object o:
                if (o == null) return "missing";
                return o is Component comp ? comp.name + " (" + comp.GetType().Name + ")" : o.name;
            case float f: return F(f);
            case double d: return d.ToString("0.###", CultureInfo.InvariantCulture);
            case bool bo: return bo ? "true" : "false";
            case string s: return "\"" + s + "\"";
            case Vector2 v2: return "(" + F(v2.x) + ", " + F(v2.y) + ")";
            case Vector3 v3: return "(" + F(v3.x) + ", " + F(v3.y) + ", " + F(v3.z) + ")";
            case Vector4 v4: return "(" + F(v4.x) + ", " + F(v4.y) + ", " + F(v4.z) + ", " + F(v4.w) + ")";
            case Quaternion q: return "euler" + Fmt(q.eulerAngles);
            case Color c: return "RGBA(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")";
            case IDictionary dict: return "{" + dict.Count + " entries}";
            case IList list:
                var parts = new List<string>();
                for (int i = 0; i < list.Count && i < 10; i++) parts.Add(Fmt(list[i]));
                if (list.Count > 10) parts.Add("... " + list.Count + " in all");
                return "[" + string.Join(", ", parts) + "]";
            case IFormattable fm: return fm.ToString(null, CultureInfo.InvariantCulture);
            default: return v.ToString();
        }
    }
}

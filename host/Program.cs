using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part. Loads the scene, runs frames at 60 per second of game time, and
/// reads one command a line from standard input until quit or the end of input.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        string root = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
            else if (args[i] == "--prefs") PlayerPrefs.FilePath = Path.GetFullPath(args[i + 1]);
            else if (args[i] == "--root") root = args[i + 1];
        }
        root = Path.GetFullPath(root ?? FindRoot());
        Directory.SetCurrentDirectory(root);
        Engine.Root = root;
        Scene.Build();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("host: " + e.Message); }
        }
        Engine.Quit();
        return 0;
    }

    private static string FindRoot()
    {
        foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "Assets", "Resources"))) return dir.FullName;
        return Directory.GetCurrentDirectory();
    }

    private static void Frames(float seconds)
    {
        int n = Math.Max(1, (int)Math.Round(seconds * 60));
        for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
    }

    private static IEnumerable<GameObject> All(Transform t)
    {
        yield return t.gameObject;
        var children = Enumerable.Range(0, t.childCount).Select(t.GetChild).ToList();
        foreach (var c in children)
            foreach (var g in All(c)) yield return g;
    }

    public static GameObject Find(string name)
    {
        var found = GameObject.Find(name);
        if (found != null) return found;
        found = Engine.Roots.Where(r => r.name != "Prefabs").SelectMany(r => All(r.transform))
            .FirstOrDefault(g => g.name == name || g.transform.Path == name || g.transform.Path.EndsWith("/" + name));
        return found ?? throw new ArgumentException("no object " + name);
    }

    private static Collider ColliderOf(string name)
    {
        var go = Find(name);
        return go.GetComponent<Collider>() ?? go.AddComponent<BoxCollider>();
    }

    private static void Run(string line)
    {
        var words = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")
            .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
        string Arg(int i) => i < words.Length ? words[i] : null;
        float F(int i) => float.Parse(words[i], CultureInfo.InvariantCulture);
        string other = Arg(2) ?? "Bottle";
        switch (words[0])
        {
            case "wait": Frames(F(1)); break;
            case "call":
                var parts = words[2].Split('.');
                if (!Engine.Invoke(Find(words[1]), parts[0], parts[1], Arg(3))) Console.WriteLine("host: no " + words[2] + " on " + words[1]);
                Frames(0);
                break;
            case "send": Find(words[1]).SendMessage(words[2], Arg(3)); Frames(0); break;
            case "type":
                var target = Find(words[1]);
                var text = string.Join(" ", words.Skip(2));
                if (target.GetComponent<Text>() is Text t) t.text = text;
                else if (target.GetComponent<TextMeshPro>() is TextMeshPro tmp) tmp.text = text;
                break;
            case "tap":
                Input.Tap(Arg(1) == null ? null : ColliderOf(words[1]));
                Frames(0);
                break;
            case "touch": Engine.AddContact(ColliderOf(words[1]), ColliderOf(other)); break;
            case "leave": Engine.RemoveContact(ColliderOf(words[1]), ColliderOf(other)); break;
            case "hit": Engine.Collide(ColliderOf(words[1]), ColliderOf(other)); break;
            case "key": Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), words[2] == "down"); break;
            case "move": Find(words[1]).transform.localPosition = new Vector3(F(2), F(3), F(4)); break;
            case "rotate": Find(words[1]).transform.localEulerAngles = new Vector3(F(2), F(3), F(4)); break;
            case "pause": Engine.Broadcast("OnApplicationPause", true); break;
            case "resume": Engine.Broadcast("OnApplicationPause", false); break;
            case "gui": GUI.clicked = string.Join(" ", words.Skip(1)); Frames(0); break;
            case "show": foreach (var g in All(Find(words[1]).transform)) Console.WriteLine(Describe(g)); break;
            case "prefs": Console.WriteLine(words[1] + " = " + (PlayerPrefs.GetString(words[1], null) ?? PlayerPrefs.GetFloat(words[1]).ToString())); break;
            case "events": Console.WriteLine("analytics: " + string.Join(" | ", Umeng.Analytics.events.Where(e => !e.StartsWith("AA:")).Append("AA x" + Umeng.Analytics.events.Count(e => e.StartsWith("AA:"))))); break;
            case "event":
                var channel = typeof(EventManager).GetField(words[1]).GetValue(null);
                channel.GetType().GetMethod("BroadcastEvent").Invoke(channel, new object[0]);
                Frames(0);
                break;
            case "roots": foreach (var r in Engine.Roots.Where(r => r.name != "Prefabs")) Console.WriteLine(Describe(r)); break;
            case "time": Console.WriteLine($"time {Time.time:F2} frame {Time.frameCount} timeScale {Time.timeScale}"); break;
            case "toggle":
                var chosen = Find(words[1]);
                if (words[2] == "on")
                    for (var i = 0; i < chosen.transform.parent.childCount; i++)
                        if (chosen.transform.parent.GetChild(i).GetComponent<Toggle>() is Toggle grouped) grouped.isOn = false;
                chosen.GetComponent<Toggle>().isOn = words[2] == "on";
                Frames(0);
                break;
            case "quit":
                Engine.Quit();
                Run("events");
                break;
            default: Console.WriteLine("host: unknown command " + words[0]); break;
        }
    }

    private static string Describe(GameObject g)
    {
        var parts = new List<string> { g.transform.Path, g.activeInHierarchy ? "active" : g.activeSelf ? "inactive(parent)" : "inactive", "pos " + g.transform.position, "tag " + g.tag };
        if (g.transform.localRotation.w < 0.99999f) parts.Add("rot " + g.transform.localEulerAngles);
        if (g.transform.localScale != Vector3.one) parts.Add("scale " + g.transform.localScale);
        foreach (var c in g.GetComponents<Component>())
        {
            switch (c)
            {
                case Text t: parts.Add($"text \"{t.text}\"" + (t.color != Color.white ? " color " + t.color : "")); break;
                case TextMeshPro t: parts.Add($"text \"{t.text}\""); break;
                case TextMeshProUGUI t: parts.Add($"text \"{t.text}\""); break;
                case Image i: parts.Add("sprite " + (i.sprite ? i.sprite.name : "none")); break;
                case RectTransform r: parts.Add("size " + r.sizeDelta); break;
                case Toggle t: parts.Add("isOn " + t.isOn); break;
                case Light l: parts.Add("intensity " + l.intensity); break;
                case AudioSource a: parts.Add($"audio {(a.clip ? a.clip.name : "none")} {(a.isPlaying ? "playing" : "stopped")} volume {a.volume:F2} loop {a.loop} {(a.spatialBlend == 0 ? "2D" : "3D")} {a.minDistance}-{a.maxDistance}"); break;
                case ParticleSystem p: parts.Add("particles " + (p.isPlaying ? "playing" : "stopped")); break;
                case Animator a: parts.Add("animator " + a); break;
                case Rigidbody r: parts.Add("velocity " + r.velocity + (r.isKinematic ? " kinematic" : "")); break;
                case MirrorCamera m: parts.Add($"flip h {m.flipHorizontal} v {m.flipVertical}"); break;
                case ShakeCamera s: parts.Add("shake " + s.enabled); break;
                case CinemachineVirtualCamera v: parts.Add("follow " + (v.Follow ? v.Follow.name : "none")); break;
                case CinemachineBrain b: parts.Add("live " + (b.ActiveVirtualCamera ? b.ActiveVirtualCamera.name : "none")); break;
                case Collider col when col.material != null: parts.Add("material " + col.material.name); break;
            }
        }
        return string.Join(" | ", parts);
    }
}

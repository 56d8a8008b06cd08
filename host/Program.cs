// The start: builds the scene table, loads the first scene and runs frames, reading typed commands from standard input (one per line).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the game headless from typed commands: Main loads the first built scene, then passes each
/// input line to Run, which mostly ends by running one frame.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        GameScenes.Register();
        // Scenes are taken in table order and the first one marked built is loaded; the loop below
        // reports each scene ahead of it with what it lacks. When none is built, first is null,
        // the loop never breaks and every scene is reported.
        var first = SceneTable.Scenes.FirstOrDefault(s => s.IsBuilt);
        foreach (var s in SceneTable.Scenes)
        {
            if (s == first) break;
            Console.WriteLine("scene " + s.Name + ": not built yet (missing " + string.Join(", ", s.Missing) + ")");
        }
        if (first == null) Console.WriteLine("no scene is built yet");
        else { Engine.LoadScene(first.Name); Engine.RunFrame(); }

        string line;
        // Reading stops at end of input, once the engine has a quit request, or when Run returns
        // false for the quit command.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            try { if (!Run(line)) break; }
            catch (Exception e) { Console.WriteLine("error: " + (e is TargetInvocationException t && t.InnerException != null ? t.InnerException : e).Message); }
        }
        if (!Engine.QuitRequested) Application.Quit();
        return 0;
    }

    public static bool Run(string line)
    {
        // At most two parts, so a name after the command keeps its spaces; Main never passes an
        // empty line, so parts[0] exists.
        var parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string cmd = parts[0].ToLowerInvariant(), rest = parts.Length > 1 ? parts[1].Trim() : "";
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (cmd)
        {
            case "frames": Engine.RunFrames(int.Parse(rest)); break;
            case "wait": Engine.RunSeconds(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "click":
                // Only an active, interactable button is clicked, by invoking its onClick
                // listeners directly, followed by one frame.
                var b = Find<Button>(rest);
                if (b == null) Console.WriteLine("no active button " + rest);
                else if (!b.interactable) Console.WriteLine("button " + rest + " is not interactable");
                else { b.onClick.Invoke(); Engine.RunFrame(); }
                break;
            case "toggle":
                // The name is everything before the last space and the state is the last word:
                // only "on" in any case switches it on. Without a space, LastIndexOf gives -1 and
                // Substring throws, which Main reports.
                var name = rest.Substring(0, rest.LastIndexOf(' ')).Trim();
                var tg = Find<Toggle>(name);
                if (tg == null) Console.WriteLine("no active toggle " + name);
                else { tg.isOn = words[words.Length - 1].ToLowerInvariant() == "on"; Engine.RunFrame(); }
                break;
            case "select":
                var dd = Find<Dropdown>(rest.Substring(0, rest.LastIndexOf(' ')).Trim());
                if (dd == null) Console.WriteLine("no active drop-down " + rest);
                else { dd.value = int.Parse(words[words.Length - 1]); Engine.RunFrame(); }
                break;
            case "call": Call(words); Engine.RunFrame(); break;
            case "key": InputFeed.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true)); Engine.RunFrame(); break;
            case "touch": InputFeed.Touch(F(words[0]), F(words[1])); Engine.RunFrame(); break;
            case "drag": InputFeed.Drag(F(words[0]), F(words[1])); Engine.RunFrame(); break;
            case "release": InputFeed.Release(); Engine.RunFrame(); break;
            case "load":
                // A scene loads only when the table has an entry for it and that entry is built.
                var entry = SceneTable.Get(rest);
                if (entry == null) Console.WriteLine("no scene " + rest);
                else if (!entry.IsBuilt) Console.WriteLine("scene " + rest + ": not built yet (missing " + string.Join(", ", entry.Missing) + ")");
                else { SceneManager.LoadScene(rest); Engine.RunFrame(); }
                break;
            case "show": Show(); break;
            case "prefs":
                foreach (var kv in PlayerPrefs.StandInEntries()) Console.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
                break;
            case "quit": return false;
            default: Console.WriteLine("unknown command: " + cmd + " (frames N, wait S, click NAME[#N], call Type.Method args, toggle NAME[#N] on|off, select NAME N, key K, touch X Y, drag X Y, release, load SCENE, show, prefs, quit)"); break;
        }
        return true;
    }

    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Full hierarchy path with slashes, root first: a playButton under Panel under Canvas gives
    /// Canvas/Panel/playButton.
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    /// <summary>
    /// The transform followed by all its descendants depth first, parents before children; this is
    /// the hierarchy order Find counts in.
    /// </summary>
    static IEnumerable<Transform> Walk(Transform t) => new[] { t }.Concat(t.Cast<Transform>().SelectMany(Walk));

    /// <summary>The active component of type T on the object with that name, or whose path ends with that path;
    /// <c>NAME#N</c> is the Nth such match in hierarchy order, counted from 1.</summary>
    static T Find<T>(string nameOrPath) where T : Component
    {
        int hash = nameOrPath.LastIndexOf('#'), n = 1;
        // The suffix is split off only when # is not the first character and the rest is an
        // integer: okButton#2 gives the second okButton, while a#b stays a name.
        if (hash > 0 && int.TryParse(nameOrPath.Substring(hash + 1), out var nth)) { n = nth; nameOrPath = nameOrPath.Substring(0, hash); }
        var roots = Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null).Select(g => g.transform);
        // Components that are not Behaviours count as active. A component matches by its object's
        // name, its full path or a path ending in /NAME; Skip(n - 1) then picks the nth, and with
        // n of 0 or less nothing is skipped.
        return roots.SelectMany(Walk).SelectMany(t => t.GetComponents<T>()).Where(c => (c as Behaviour == null || ((Behaviour)(object)c).isActiveAndEnabled)
            && (c.name == nameOrPath || PathOf(c.transform) == nameOrPath || PathOf(c.transform).EndsWith("/" + nameOrPath))).Skip(n - 1).FirstOrDefault();
    }

    static void Call(string[] words)
    {
        int dot = words[0].LastIndexOf('.');
        // The last dot splits type from method, so a dotted type name keeps its dots: A.B.Run
        // gives type A.B and method Run.
        string typeName = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1);
        var type = Serial.FindType(typeName);
        if (type == null) { Console.WriteLine("no class " + typeName); return; }
        var target = Object.FindObjectsOfType(type).FirstOrDefault(o => !(o is Behaviour bh) || bh.isActiveAndEnabled);
        if (target == null) { Console.WriteLine("no active " + typeName); return; }
        var args = words.Skip(1).ToArray();
        // Only instance methods are searched, public or not; the first overload with the right
        // parameter count whose parameters are all string, primitive or enum is taken.
        var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .Where(x => x.Name == methodName && x.GetParameters().Length == args.Length)
            .FirstOrDefault(x => x.GetParameters().All(p => CanParse(p.ParameterType)));
        if (m == null) { Console.WriteLine("no method " + typeName + "." + methodName + " with " + args.Length + " argument(s)"); return; }
        var values = m.GetParameters().Select((p, i) => Parse(args[i], p.ParameterType)).ToArray();
        var r = m.Invoke(target, values);
        if (m.ReturnType != typeof(void)) Console.WriteLine("=> " + (r ?? "null"));
    }

    static bool CanParse(Type t) => t == typeof(string) || t.IsPrimitive || t.IsEnum;
    static object Parse(string s, Type t)
    {
        if (t == typeof(string)) return s;
        // An enum argument may be its number, turned into that value, or a member name matched
        // ignoring case.
        if (t.IsEnum) return int.TryParse(s, out var n) ? Enum.ToObject(t, n) : Enum.Parse(t, s, true);
        // For bool only 1, true and on in any case give true; every other word gives false.
        if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("on", StringComparison.OrdinalIgnoreCase);
        // Other primitives go through Convert.ChangeType with invariant culture, so a float is
        // written as 1.5.
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }

    /// <summary>The active objects with their texts: popups first, then the rest of the scene.</summary>
    static void Show()
    {
        var scene = SceneManager.GetActiveScene();
        Console.WriteLine("scene " + scene.name + ", frame " + Time.frameCount + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
        var roots = Object.FindObjectsOfType<GameObject>().Where(g => g.transform.parent == null).ToList();
        // A popup is any object carrying a MonoBehaviour whose type name ends in Popup; popups are
        // searched among all objects, not only roots, and listed first under their full path.
        bool IsPopup(GameObject g) => g.GetComponents<MonoBehaviour>().Any(c => c.GetType().Name.EndsWith("Popup"));
        var popups = Object.FindObjectsOfType<GameObject>().Where(IsPopup).ToList();
        if (popups.Count > 0)
        {
            Console.WriteLine("popups:");
            foreach (var p in popups) Print(p.transform, 1, PathOf(p.transform));
        }
        Console.WriteLine("objects:");
        // Roots that are popups are left out, and the popup list is passed as skip so popups
        // nested under a root are not printed a second time.
        foreach (var r in roots) if (!IsPopup(r)) Print(r.transform, 1, r.name, popups);
    }

    static void Print(Transform t, int depth, string label, List<GameObject> skip = null)
    {
        var go = t.gameObject;
        if (!go.activeInHierarchy || (skip != null && skip.Contains(go))) return;
        var notes = new List<string>();
        foreach (var c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case Transform _: break;
                case Text tx: notes.Add("\"" + tx.text?.Replace("\n", " | ") + "\""); break;
                case Button bt: notes.Add(bt.interactable ? "[button]" : "[button, not interactable]"); break;
                case Toggle to: notes.Add(to.isOn ? "[toggle on]" : "[toggle off]"); break;
                case Dropdown dd: notes.Add("[drop-down, item " + dd.value + " of " + dd.options.Count + "]"); break;
                // Other MonoBehaviours are listed by type name unless Serial.IsStandIn holds for
                // that type; components of other kinds add nothing.
                default: if (c is MonoBehaviour && !Serial.IsStandIn(c.GetType())) notes.Add(c.GetType().Name); break;
            }
        }
        Console.WriteLine(new string(' ', depth * 2) + label + (notes.Count > 0 ? "  " + string.Join(" ", notes) : ""));
        foreach (Transform ch in t) Print(ch, depth + 1, ch.name, skip);
    }
}

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>Starts the game and plays the typed commands as the engine would deliver them.</summary>
public static class Game
{
    public const float FrameTime = 0.02f;

    public static void Start(string prefsFile, int? seed)
    {
        Engine.Reset();
        PlayerPrefs.Open(prefsFile);
        if (seed is int s) UnityEngine.Random.InitState(s);
        Engine.scenes[0] = MenuScene.Build;
        Engine.scenes[1] = AtmScene.Build;
        Engine.scenes[2] = BankScene.Build;
        Engine.LoadScene(0);
    }

    /// <summary>Runs one command line; false once the game should end.</summary>
    public static bool Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words.Length == 0 ? "" : words[0])
        {
            case "": break;
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "tap": Tap(arg); break;
            case "drag":
                string[] names = arg.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
                if (names.Length < 2) Console.WriteLine("usage: drag NAME TARGET");
                else Drag(names[0], names[1]);
                break;
            case "type": Type(arg); break;
            case "escape": Escape(); break;
            case "look": Look(); break;
            case "quit": return false;
            default: Console.WriteLine("commands: wait S, tap NAME, drag NAME TARGET, type TEXT, escape, look, quit"); break;
        }
        return !Engine.quitRequested;
    }

    public static void Wait(float seconds)
    {
        for (float t = 0; t < seconds - FrameTime / 2 && !Engine.quitRequested; t += FrameTime) Engine.Frame(FrameTime);
    }

    static IEnumerable<GameObject> Visible() => Engine.AllObjects().Where(o => o.activeInHierarchy);

    static string Path(GameObject o) => o.transform.parent == null ? o.name : Path(o.transform.parent.gameObject) + "/" + o.name;

    static bool Clickable(GameObject o) => o.GetComponent<Button>() is Button b && b.enabled;

    /// <summary>The visible object with this name, or whose path ends with it; a clickable one first.</summary>
    public static GameObject Find(string name)
    {
        var found = Visible().Where(o => o.name == name || Path(o).EndsWith("/" + name)).ToList();
        // NAME#k: the k-th visible object named NAME, as look prints siblings that share a path.
        int cut = name.LastIndexOf('#');
        if (found.Count == 0 && cut > 0 && int.TryParse(name.Substring(cut + 1), out int k))
            return Visible().Where(o => o.name == name.Substring(0, cut)).ElementAtOrDefault(k - 1);
        return found.FirstOrDefault(Clickable) ?? found.FirstOrDefault();
    }

    public static bool Tap(string name)
    {
        GameObject o = Find(name);
        if (o == null) Console.WriteLine($"nothing visible named {name}");
        else if (!Clickable(o)) Console.WriteLine($"{name} takes no click");
        else
        {
            Engine.Run(o.GetComponent<Button>().onClick.Invoke);
            Engine.Frame(FrameTime);
            return true;
        }
        return false;
    }

    static void Send<T>(GameObject o, Action<T> call) where T : class
    {
        foreach (Component c in o.GetComponents<Component>().Where(c => c is T && c is Behaviour b && b.enabled)) Engine.Run(() => call(c as T));
    }

    static void Trigger(GameObject a, GameObject b, string message)
    {
        foreach (MonoBehaviour m in a.GetComponents<Component>().OfType<MonoBehaviour>()) Engine.Send(m, message, b.GetComponent<Collider2D>());
        foreach (MonoBehaviour m in b.GetComponents<Component>().OfType<MonoBehaviour>()) Engine.Send(m, message, a.GetComponent<Collider2D>());
    }

    public static bool Drag(string name, string targetName)
    {
        GameObject item = Find(name), target = Find(targetName);
        if (item == null || target == null)
        {
            Console.WriteLine($"nothing visible named {(item == null ? name : targetName)}");
            return false;
        }
        var data = new PointerEventData();
        Send<IPointerDownHandler>(item, h => h.OnPointerDown(data));
        Input.mousePosition = target.transform.position;
        Send<IDragHandler>(item, h => h.OnDrag(data));
        bool touching = item.GetComponent<Collider2D>() is Collider2D c1 && c1.enabled && target.GetComponent<Collider2D>() is Collider2D c2 && c2.enabled;
        if (touching) Trigger(item, target, "OnTriggerEnter2D");
        Send<IPointerUpHandler>(item, h => h.OnPointerUp(data));
        if (touching) Trigger(item, target, "OnTriggerExit2D");
        Engine.Frame(FrameTime);
        return true;
    }

    public static void Type(string text)
    {
        foreach (char key in text) if (!Tap(key.ToString())) break;
    }

    public static void Escape()
    {
        Input.heldKeys.Add(KeyCode.Escape);
        Engine.Frame(FrameTime);
        Input.heldKeys.Remove(KeyCode.Escape);
    }

    /// <summary>Prints each visible object with its text or sprite, and marks clickable buttons.</summary>
    public static void Look()
    {
        var visible = Visible().ToList();
        foreach (GameObject o in visible)
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            bool shown = text != null && text.enabled || image != null && image.enabled;
            if (!shown && o.GetComponent<Button>() == null) continue;
            string label = o.name;
            var twins = visible.Where(v => v.name == o.name).ToList();
            if (twins.Count(v => Path(v) == Path(o)) > 1) label += "#" + (twins.IndexOf(o) + 1);
            else for (GameObject p = o; visible.Count(v => v.name == label || Path(v).EndsWith("/" + label)) > 1 && p.transform.parent != null;)
            {
                p = p.transform.parent.gameObject;
                label = p.name + "/" + label;
            }
            string what = text != null && text.enabled ? $" \"{text.text}\"" : image != null && image.enabled && image.sprite != null ? $" [{image.sprite.name}]" : "";
            Console.WriteLine(label + what + (Clickable(o) ? " (tap)" : ""));
        }
    }
}

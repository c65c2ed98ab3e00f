// The start: a stand-in for the Unity player. It does Unity's part and no more: it makes the boot scene's
// one object, a GameObject holding GameEnter, runs frames of Time.FrameLength seconds in real time, and
// takes typed commands on standard input in place of the screen and the mouse:
//   wait N | wait Ns      N frames, or N seconds
//   click PATH            a Button, a Toggle, or a pointer-click handler
//   type PATH TEXT        an InputField's text, then its onEndEdit
//   drag FROM TO          the drag handlers of FROM, the pointer ending over TO
//   press PATH            the pointer going down on PATH's handler (a press held until release)
//   release PATH          the pointer coming up on PATH's handler
//   show [PATH]           the active objects: names, texts, sprites, buttons, toggles, sliders, sounds
//   quit
// PATH is names joined by '/', from a root object (e.g. Canvas/uilayer_1/ChaoShenMain/DownPanel/Start).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    /// <summary>Whether frames are paced in real time (a test runs them at once).</summary>
    public static bool realTime = true;

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        Boot();
        Run(100);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            Console.Write(Command(line));
            Run(1);
        }
    }

    /// <summary>The boot scene: one object holding GameEnter.</summary>
    public static void Boot()
    {
        Engine.Reset();
        new GameObject("GameEnter").AddComponent<GameEnter>();
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
            if (realTime) Thread.Sleep((int)(Time.FrameLength * 1000));
        }
    }

    /// <summary>Carries out one command and returns what it prints.</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "wait":
                    bool seconds = words[1].EndsWith("s");
                    float n = float.Parse(words[1].TrimEnd('s'), CultureInfo.InvariantCulture);
                    Run(seconds ? (int)Math.Ceiling(n / Time.FrameLength) : (int)n);
                    return "";
                case "click": return Click(Find(words[1]));
                case "type":
                    InputField field = Find(words[1]).GetComponent<InputField>() ?? throw new Exception(words[1] + " has no InputField");
                    field.text = words.Length > 2 ? words[2] : "";
                    field.onEndEdit.Invoke(field.text);
                    return "";
                case "drag": return Drag(Find(words[1]), Find(words[2]));
                case "press": return Send<IPointerDownHandler>(Find(words[1]), "press", (h, data) => h.OnPointerDown(data));
                case "release": return Send<IPointerUpHandler>(Find(words[1]), "release", (h, data) => h.OnPointerUp(data));
                case "show":
                    StringBuilder sb = new StringBuilder();
                    if (words.Length > 1) Show(Find(words[1]), 0, sb);
                    else foreach (GameObject root in Engine.roots.ToList()) if (root.activeInHierarchy) Show(root, 0, sb);
                    return sb.ToString();
                default: return "unknown command: " + words[0] + "\n";
            }
        }
        catch (Exception e) { return e.Message + "\n"; }
    }

    private static GameObject Find(string path)
    {
        GameObject go = Engine.FindPath(path);
        if (go == null || !go.activeInHierarchy) throw new Exception("no active object " + path);
        return go;
    }

    /// <summary>The nearest object, from go up, that has a handler of type T (as Unity's event system bubbles).</summary>
    private static T Handler<T>(GameObject go) where T : class
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T h = t.gameObject.components.OfType<Behaviour>().Where(b => b.enabled).OfType<T>().FirstOrDefault();
            if (h != null) return h;
        }
        return null;
    }

    /// <summary>The pointer over go.</summary>
    private static PointerEventData Over(GameObject go)
    {
        PointerEventData data = new PointerEventData { pointerEnter = go, position = go.transform.position };
        data.pointerCurrentRaycast.gameObject = go;
        return data;
    }

    /// <summary>One pointer event, sent to the handler of type T that go has, or says that go takes none.</summary>
    private static string Send<T>(GameObject go, string what, Action<T, PointerEventData> send) where T : class
    {
        T h = Handler<T>(go);
        if (h == null) return go.name + " takes no " + what + "\n";
        PointerEventData data = Over(go);
        Engine.Guard(() => send(h, data));
        return "";
    }

    private static string Click(GameObject go)
    {
        PointerEventData data = Over(go);
        IPointerClickHandler click = Handler<IPointerClickHandler>(go);
        if (click == null) return go.name + " takes no click\n";
        if (click is Selectable s && !s.interactable) return go.name + " is not interactable\n";
        Engine.Guard(() => Handler<IPointerDownHandler>(go)?.OnPointerDown(data));
        Engine.Guard(() => Handler<IPointerUpHandler>(go)?.OnPointerUp(data));
        Engine.Guard(() => click.OnPointerClick(data));
        return "";
    }

    private static string Drag(GameObject from, GameObject to)
    {
        PointerEventData data = new PointerEventData { pointerDrag = from, position = from.transform.position };
        data.pointerCurrentRaycast.gameObject = from;
        Engine.Guard(() => Handler<IPointerDownHandler>(from)?.OnPointerDown(data));
        Engine.Guard(() => Handler<IBeginDragHandler>(from)?.OnBeginDrag(data));
        data.position = to.transform.position;
        data.pointerEnter = to;
        data.pointerCurrentRaycast.gameObject = to;
        Engine.Guard(() => Handler<IDragHandler>(from)?.OnDrag(data));
        Engine.Guard(() => Handler<IDropHandler>(to)?.OnDrop(data));
        Engine.Guard(() => Handler<IEndDragHandler>(from)?.OnEndDrag(data));
        Engine.Guard(() => Handler<IPointerUpHandler>(from)?.OnPointerUp(data));
        return "";
    }

    private static void Show(GameObject go, int depth, StringBuilder sb)
    {
        List<string> parts = new List<string> { go.name };
        foreach (Component c in go.components)
        {
            switch (c)
            {
                case Text t: parts.Add("\"" + t.text.Replace("\n", "\\n") + "\""); break;
                case Image i: if (i.sprite != null) parts.Add("<" + i.sprite.name + ">"); if (i.fillAmount < 1) parts.Add("fill=" + i.fillAmount.ToString("F2")); if (i.material != null) parts.Add("(" + i.material.name + ")"); break;
                case Button b: parts.Add(b.interactable ? "[button]" : "[button, off]"); break;
                case Toggle g: parts.Add(g.isOn ? "[x]" : "[ ]"); break;
                case InputField f: parts.Add("[input \"" + f.text + "\"]"); break;
                case Slider s: parts.Add("[slider " + s.value.ToString("F2") + "]"); break;
                case AudioSource a: if (a.isPlaying) parts.Add("playing " + a.clip.name + (a.loop ? " (loop)" : "")); break;
            }
        }
        sb.Append(new string(' ', depth * 2)).AppendLine(string.Join(" ", parts));
        foreach (Transform child in go.transform.children.ToList())
            if (child.gameObject.activeSelf) Show(child.gameObject, depth + 1, sb);
    }
}

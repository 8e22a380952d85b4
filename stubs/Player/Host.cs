// Stand-in for the Unity player's host side: starts the scene on a data folder and platform, runs frames and
// carries out the typed commands (listed in the README), printing what show and tree find.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class Host
{
    /// <summary>Engine time of one frame.</summary>
    public float FrameTime = 1 / 30f;
    /// <summary>Frames take real time (the player); otherwise they run at once (the tests).</summary>
    public bool RealTime;
    private readonly Stopwatch clock = Stopwatch.StartNew();

    public Host(string dataDir, RuntimePlatform platform = RuntimePlatform.Android)
    {
        Engine.Reset();
        Application.platform = platform;
        Application.persistentDataPath = dataDir;
        Scene.Build();
    }

    public void Frame()
    {
        if (RealTime)
        {
            var left = FrameTime - (float)clock.Elapsed.TotalSeconds;
            if (left > 0)
                Thread.Sleep(TimeSpan.FromSeconds(left));
            Engine.Step((float)clock.Elapsed.TotalSeconds);
            clock.Restart();
        }
        else
        {
            Engine.Step(FrameTime);
        }
    }

    public void Wait(float seconds)
    {
        float end = Time.time + seconds;
        do
            Frame();
        while (Time.time < end);
    }

    /// <summary>A scene path; a part "#N" is the N-th child, for objects that share a name.</summary>
    public static GameObject Find(string path)
    {
        var parts = path.Split('/');
        var t = Engine.Find(parts[0])?.transform;
        foreach (var part in parts.Skip(1))
        {
            if (t == null)
                break;
            t = part.StartsWith("#") ? t.GetChild(int.Parse(part.Substring(1))) : t.Find(part);
        }
        return t == null ? throw new ArgumentException("No object at " + path) : t.gameObject;
    }

    /// <summary>A click is two frames, as on a device: the press frame, then the release frame.</summary>
    public void Click(string path)
    {
        Down(path);
        Up(path);
    }

    public void Down(string path)
    {
        Engine.PointerDown(Find(path));
        Frame();
    }

    public void Up(string path, bool click = true)
    {
        Engine.PointerUp(Find(path), click);
        Frame();
    }

    /// <summary>Carries out one command line; returns false on quit.</summary>
    public bool Run(string line)
    {
        var args = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0)
            return true;
        // Paths may hold spaces ("Scroll View"): the numbers of drag and scroll are the last words.
        int numbers = args[0] == "drag" ? 2 : args[0] == "scroll" ? 1 : 0;
        string path = string.Join(" ", args.Skip(1).Take(args.Length - 1 - numbers));
        float Last(int fromEnd) => float.Parse(args[args.Length - fromEnd], CultureInfo.InvariantCulture);
        switch (args[0])
        {
            case "click": Click(path); break;
            case "down": Down(path); break;
            // The up command passes false, so a down and an up typed as separate commands are not
            // reported to Engine.PointerUp as a click; in Unity, releasing over the object that
            // was pressed raises a click.
            case "up": Up(path, false); break;
            case "drag": Engine.Drag(Find(path), new Vector2(Last(2), Last(1))); Frame(); break;
            case "enter": Engine.Enter(Find(path)); Frame(); break;
            case "exit": Engine.Exit(Find(path)); Frame(); break;
            case "scroll":
                var scroll = Find(path).GetComponent<ScrollRect>();
                scroll.content.anchoredPosition += new Vector2(0, Last(1));
                // Unity's ScrollRect raises onValueChanged by itself when its content moves,
                // passing normalizedPosition (0 to 1 on each axis); here the host raises it
                // directly and passes the content's anchoredPosition instead.
                Engine.Guard(() => scroll.onValueChanged.Invoke(scroll.content.anchoredPosition));
                Frame();
                break;
            case "pinch":
                var gesture = new Gesture { deltaPinch = Last(1) };
                Engine.Guard(() => { if (args[1] == "in") EasyTouch.RaisePinchIn(gesture); else EasyTouch.RaisePinchOut(gesture); });
                Frame();
                break;
            case "twist": Engine.Guard(() => EasyTouch.RaiseTwist(new Gesture { twistAngle = Last(1) })); Frame(); break;
            case "wait": Wait(Last(1)); break;
            case "focus": Engine.Focus(path == "on"); Frame(); break;
            case "pause": Engine.Pause(path == "on"); Frame(); break;
            case "show": Console.Write(Show(Find(path))); break;
            case "tree": Console.Write(Tree(Find(path).transform, "")); break;
            case "quit": Engine.Quit(); return false;
            default: Console.WriteLine("Unknown command: " + args[0]); break;
        }
        return true;
    }

    public static string Show(GameObject go)
    {
        var s = new StringBuilder();
        var t = go.transform;
        s.AppendLine($"{go.name}: active {go.activeSelf}, in hierarchy {go.activeInHierarchy}, position {t.position}, local {t.localPosition}, scale {t.localScale}, rotation {t.localEulerAngles}, sibling {t.GetSiblingIndex()}, children {t.childCount}");
        if (t is RectTransform rt)
            s.AppendLine($"  size {rt.sizeDelta}");
        foreach (var c in go.GetComponents<Component>())
        {
            switch (c)
            {
                case Text text: s.AppendLine($"  Text: {text.text}"); break;
                case Image image: s.AppendLine($"  Image: sprite {Name(image.sprite)}, fill {image.fillAmount.ToString(CultureInfo.InvariantCulture)}"); break;
                case SpriteRenderer r: s.AppendLine($"  SpriteRenderer: sprite {Name(r.sprite)}, color {r.color}, order {r.sortingOrder}"); break;
                case Toggle toggle: s.AppendLine($"  Toggle: on {toggle.isOn}, interactable {toggle.interactable}"); break;
                case Button button: s.AppendLine($"  Button: interactable {button.interactable}"); break;
                case SortingGroup group: s.AppendLine($"  SortingGroup: order {group.sortingOrder}"); break;
                case DOTweenAnimation tween: s.AppendLine($"  Tween: {tween.State}"); break;
                case Behaviour b when !(c is Transform): s.AppendLine($"  {c.GetType().Name}{(b.enabled ? "" : " (disabled)")}"); break;
            }
        }
        return s.ToString();
    }

    private static string Name(UnityEngine.Object o)
    {
        return o ? o.name : "none";
    }

    public static string Tree(Transform t, string indent)
    {
        var s = new StringBuilder(indent + t.name + (t.gameObject.activeSelf ? "" : " (inactive)") + "\n");
        foreach (Transform child in t)
            s.Append(Tree(child, indent + "  "));
        return s.ToString();
    }
}

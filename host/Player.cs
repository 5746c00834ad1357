// Turns typed commands into mouse input and frames for the engine stand-in, and answers list/show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
    public static void Start(string scene)
    {
        Scenes.Register();
        Engine.Reset();
        Engine.LoadScene(scene);
    }

    /// <summary>Starts SCENE (or goes on in the current one when it is null), runs the commands and
    /// returns all that was printed.</summary>
    public static string Play(string scene, params string[] commands)
    {
        var output = new StringWriter();
        var previous = Engine.Out;
        Engine.Out = output;
        try
        {
            if (scene != null) Start(scene);
            foreach (var command in commands) Run(command);
        }
        finally { Engine.Out = previous; }
        return output.ToString();
    }

    public static void Run(string line)
    {
        line = line.Split('#')[0].Trim();
        if (line.Length == 0) return;
        var words = line.Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "click":
                var target = Find(arg, true);
                if (target == null) return;
                Mouse(target.transform.position, true);
                Mouse(Engine.MousePosition, false, false);
                break;
            case "down": Mouse(Point(arg), true); break;
            case "move": Mouse(Point(arg), Engine.MouseButton); break;
            case "up": Mouse(Engine.MousePosition, false, false); break;
            case "wait":
                for (int i = Math.Max(1, (int)Math.Round(Number(arg) * 60)); i > 0; i--) Engine.Frame();
                break;
            case "gui":
                Engine.GuiPresses.Add(arg);
                Engine.Frame();
                break;
            case "list":
                foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy && (g.GetComponent<Collider2D>() is Collider2D c && c.enabled || g.GetComponent<Collider>() is Collider b && b.enabled)))
                    Debug.Log(g.name + " " + g.transform.position);
                Engine.Frame();
                break;
            case "show":
                var shown = Find(arg, false);
                if (shown != null) Debug.Log(Describe(shown));
                Engine.Frame();
                break;
            default:
                Debug.Log("unknown command " + words[0]);
                break;
        }
    }

    static Vector3 Point(string arg)
    {
        var xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return new Vector3(Number(xy[0]), Number(xy[1]));
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // One frame with the mouse at a world point (screen pixels when screen is false).
    static void Mouse(Vector3 point, bool pressed, bool world = true)
    {
        if (world) Engine.MousePosition = Camera.main.WorldToScreenPoint(point);
        Engine.MousePosition.z = 0;
        Engine.MouseButton = pressed;
        Engine.Frame();
    }

    static GameObject Find(string name, bool activeOnly)
    {
        var found = Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy)
            .FirstOrDefault(g => g.activeInHierarchy || !activeOnly);
        if (found == null) Debug.Log("no object " + name);
        return found;
    }

    static string Describe(GameObject g)
    {
        var text = $"{g.name} active={g.activeInHierarchy} position={g.transform.position} rotation={g.transform.eulerAngles} scale={g.transform.localScale}";
        var sprite = g.GetComponent<SpriteRenderer>();
        if (sprite != null) text += $" sprite={(sprite.sprite ? sprite.sprite.name : "none")} color={sprite.color}" + (sprite.enabled ? "" : " hidden");
        var mesh = g.GetComponent<TextMesh>();
        if (mesh != null) text += $" text={mesh.text}";
        var animator = g.GetComponent<Animator>();
        if (animator != null) text += $" state={animator.state}";
        var animation = g.GetComponent<Animation>();
        if (animation != null) text += $" playing={animation.playing ?? "none"}";
        var particles = g.GetComponent<ParticleSystem>();
        if (particles != null) text += $" emitting={particles.emitting}";
        var collider = g.GetComponent<Collider2D>();
        if (collider != null) text += $" collider={collider.enabled}";
        return text;
    }
}

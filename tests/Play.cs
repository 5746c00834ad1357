// Plays the host's scenes as a player would, and the moves that finish each kind of step.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each helper feeds the one Player and reads Engine.Objects, and both are shared across tests,
/// which is why test parallelization is disabled above.
/// </summary>
static class Play
{
    /// <summary>
    /// Flattens the parts, in order, into one command list. More passes a null scene, and the tests
    /// use it to go on in the scene Run started.
    /// </summary>
    public static string Run(string scene, params IEnumerable<string>[] parts) => Player.Play(scene, parts.SelectMany(p => p).ToArray());
    public static string More(params IEnumerable<string>[] parts) => Run(null, parts);

    /// <summary>
    /// Active objects sort first because false orders before true, so an inactive object is
    /// returned only when no active one has the name. First throws when no object matches.
    /// </summary>
    public static GameObject Obj(string name) => Engine.Objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).First();
    public static Vector3 Pos(string name) => Obj(name).transform.position;
    public static T Get<T>(string name) => Obj(name).GetComponent<T>();
    public static float Alpha(string name) => Get<SpriteRenderer>(name).color.a;
    public static bool Active(string name) => Obj(name).activeInHierarchy;

    public static string[] Wait(float seconds) => new[] { "wait " + seconds };
    public static string[] Select(string instrument) => new[] { "wait 1.2", "click " + instrument, "wait 0.8" };
    /// <summary>
    /// The first point presses and the rest move, followed by one release: Drag((0.4f, -0.25f),
    /// (0.4f, 0.25f)) gives "down 0.4 -0.25", "move 0.4 0.25", "up".
    /// </summary>
    public static string[] Drag(params (float x, float y)[] points) =>
        points.Select((p, i) => (i == 0 ? "down " : "move ") + p.x + " " + p.y).Append("up").ToArray();
    /// <summary>
    /// Builds strokes + 1 points that alternate between x1 and x2 on one row. Rub(a, b, y, 3)
    /// presses at a, then moves to b, a and b, which makes three strokes.
    /// </summary>
    public static string[] Rub(float x1, float x2, float y, int strokes) =>
        Drag(Enumerable.Range(0, strokes + 1).Select(i => (i % 2 == 0 ? x1 : x2, y)).ToArray());
    /// <summary>
    /// Builds moves + 1 points, each 0.1 below the one before, starting at top: Down(0.3f, 0.45f,
    /// 7) runs y from 0.45 to -0.25.
    /// </summary>
    static (float, float)[] Down(float x, float top, int moves) => Enumerable.Range(0, moves + 1).Select(i => (x, top - 0.1f * i)).ToArray();

    public static readonly string[] Door = { "wait 1.2", "click Door", "wait 0.7" };
    public static string[] Cut(int moves = 7) => Select("Scissors").Concat(Drag(Down(0.3f, 0.45f, moves))).Concat(Wait(0.5f)).ToArray();
    public static readonly string[] Bones = Wait(1).Concat(Drag((0, -0.33f), (-0.4f, 0.3f))).Concat(Wait(1)).Concat(Drag((0, -0.33f), (0.4f, 0.3f))).ToArray();
    public static readonly string[] Tube = Wait(1).Concat(Drag((0.6f, -0.3f), (0, 0), (-0.3f, 0.1f))).Concat(Wait(1)).ToArray();
    public static readonly string[] Staples = Select("Stapler").Concat(new[] { "click Wound", "click Wound", "click Wound", "wait 1" }).ToArray();
    public static readonly string[] Ointment = Select("Ointment").Concat(Rub(-0.4f, 0, -0.3f, 9)).Concat(Wait(1)).ToArray();
    public static readonly string[] Clamp = { "wait 1.2", "click Clamp", "wait 1.5" };
    public static readonly string[] Burn = Select("Lighter").Concat(Rub(-0.2f, 0.2f, 0.2f, 10)).Concat(Wait(1)).ToArray();
    public static readonly string[] Weld = Select("Lighter").Concat(Rub(0, 0.4f, -0.2f, 10)).Concat(Wait(1)).ToArray();
    public static readonly string[] Burns = Select("Lighter").Concat(Rub(-0.25f, 0.25f, 0.2f, 10)).Concat(Wait(1)).ToArray();
    public static readonly string[] Seam = Select("Lighter").Concat(Rub(-0.35f, 0.35f, -0.2f, 10)).Concat(Wait(1)).ToArray();
    /// <summary>
    /// Each stroke is Down(0.4f, 0.25f, 5), from y 0.25 to -0.25. The same drag is repeated strokes
    /// times, and then a single wait follows.
    /// </summary>
    public static string[] File(int strokes) => Enumerable.Repeat(Drag(Down(0.4f, 0.25f, 5)), strokes).SelectMany(d => d).Concat(Wait(1)).ToArray();
    public static readonly string[] Curtain = Wait(2.5f);

    /// <summary>
    /// For each of three pieces: press on it, carry it to (0.9, -0.5), wait, release, then wait
    /// again before the next.
    /// </summary>
    public static readonly string[] Trash = Select("Tweezers").Concat(new[] { (-0.4f, 0.2f), (0.4f, 0.3f), (0, 0.4f) }
        .SelectMany(p => new[] { $"down {p.Item1} {p.Item2}", "move 0.9 -0.5", "wait 0.6", "up", "wait 1.2" })).ToArray();

    // The vacuum, dragged so that its nozzle (0.2 above it) sweeps each point and stays a while.
    public static string[] Vacuum(params (float x, float y)[] points) => new[] { "wait 2.5", "down 0 -0.27" }
        .Concat(points.SelectMany(p => new[] { -0.15f, 0, 0.15f }.Select(dx => $"move {p.x + dx} {p.y - 0.2f}").Append("wait 1")))
        .Concat(new[] { "wait 2.5", "up", "wait 2.5" }).ToArray();

    public static readonly string[] Result = { "wait 1.5", "click Result", "wait 2" };

    /// <summary>
    /// Each entry lists, in order, the steps that heal the toy in that scene. Static fields
    /// initialize from top to bottom, so this must stay below every field it uses, or those fields
    /// would still be null here.
    /// </summary>
    public static readonly Dictionary<string, string[][]> Heal = new Dictionary<string, string[][]>
    {
        ["Bear"] = new[] { Door, Cut(), Bones, Tube, Staples, Ointment },
        ["Girafe"] = new[] { Clamp, Burn, Weld },
        ["Elephant"] = new[] { Trash, Vacuum((-0.4f, 0.2f), (0.4f, 0.2f)) },
        ["Dragon"] = new[] { Burns, Seam, File(1) },
        ["Doll"] = new[] { Cut(), Curtain, Ointment },
        ["Duck"] = new[] { Cut(), Curtain, Door, Clamp, Ointment },
        ["Gnome"] = new[] { Vacuum((0.2f, 0.1f)), Cut(), Staples },
        ["Robot_1"] = new[] { Door, Staples, Ointment },
        ["Robot_2"] = new[] { Cut(), Weld, File(2) },
    };
}

// The start: `dotnet run --project example [-- LEVEL]` loads LEVEL (default 0), runs one frame, then
// does the engine's part for the player's commands, read from standard input one a line.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using static System.FormattableString;

public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>Puts the levels in by build index, loads level and runs its first frame.</summary>
    public static void Start(int level)
    {
        Engine.levels.Clear();
        Engine.levels.AddRange(new Action[] { Scenes.SplashLevel, Scenes.GameLevel, Scenes.CreditLevel });
        Application.LoadLevel(level);
        Engine.Step();
    }

    /// <summary>
    /// Runs one command: wait S, tap [NAME], hold, release, gaze NAME, away, load N or show NAME.
    /// Each but wait runs one frame after acting.
    /// </summary>
    public static void Run(string line)
    {
        line = line.Trim();
        if (line == "" || line.StartsWith("#")) return;
        string[] words = line.Split(' ', 2);
        string name = words.Length > 1 ? words[1].Trim() : "";
        GameObject target = Engine.Find(name);
        if (target == null && name != "" && words[0] is "tap" or "gaze" or "show")
        {
            Console.WriteLine("no object called " + name);
            return;
        }
        GazeInputModule gaze = Engine.Find("EventSystem")?.GetComponent<GazeInputModule>();
        switch (words[0])
        {
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                return;
            case "tap":
                Engine.Tap(target);
                if (gaze != null && gaze.gameObject.activeInHierarchy)
                {
                    gaze.Press();
                    gaze.Release();
                }
                break;
            case "hold":
                gaze?.Press();
                break;
            case "release":
                gaze?.Release();
                break;
            case "gaze" when target != null:
                gaze?.Gaze(target);
                break;
            case "away":
                gaze?.Gaze(null);
                break;
            case "load" when int.TryParse(name, out int level) && level >= 0 && level < Engine.levels.Count:
                Application.LoadLevel(level);
                break;
            case "show" when target != null:
                Show(target.transform, "");
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                return;
        }
        Engine.Step();
    }

    /// <summary>One line for the object, then its children indented two spaces a level.</summary>
    static void Show(Transform shown, string indent)
    {
        GameObject o = shown.gameObject;
        Vector3 p = shown.position;
        string line = indent + o.name + (o.activeSelf ? "" : " [off]") + Invariant($" ({p.x:0.00}, {p.y:0.00}, {p.z:0.00})");
        bool? collider = o.GetComponent<Collider>()?.enabled ?? o.GetComponent<Collider2D>()?.enabled;
        if (collider != null) line += " collider " + OnOff(collider.Value);
        Color? colour = o.GetComponent<SpriteRenderer>()?.color ?? o.GetComponent<Renderer>()?.material.color;
        if (colour is Color c) line += Invariant($" colour {c.r:0.00} {c.g:0.00} {c.b:0.00} {c.a:0.00}");
        TextMesh text = o.GetComponent<TextMesh>();
        if (text != null) line += Invariant($" text \"{text.text.Replace("\n", "\\n")}\" {text.color.a:0.00}");
        Slider slider = o.GetComponent<Slider>();
        if (slider != null) line += Invariant($" slider {slider.value:0.00}");
        Animator animator = o.GetComponent<Animator>();
        if (animator != null) line += " animator " + OnOff(animator.enabled);
        AudioSource audio = o.GetComponent<AudioSource>();
        if (audio != null) line += " audio " + audio.clip?.name + (audio.isPlaying ? " playing" : " stopped");
        Cardboard cardboard = o.GetComponent<Cardboard>();
        if (cardboard != null) line += " VR " + OnOff(cardboard.VRModeEnabled);
        Console.WriteLine(line);
        for (int i = 0; i < shown.childCount; i++) Show(shown.GetChild(i), indent + "  ");
    }

    static string OnOff(bool on) => on ? "on" : "off";
}

// The host: does Unity's part for the game's scripts. It builds the scene in code, wakes it, runs frames
// and reads the typed commands (click, wait, key, screen, quit) from standard input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        int seed = Array.IndexOf(args, "--seed");
        if (seed >= 0 && seed + 1 < args.Length) UnityEngine.Random.InitState(int.Parse(args[seed + 1]));
        Player.BeginLoad();
        Scene.Build();
        Player.EndLoad();
        Player.Frame();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            switch (w[0])
            {
                case "click": Click(w.Length > 1 ? w[1] : "", w.Length > 2 ? int.Parse(w[2]) : 1); break;
                case "wait": Player.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                case "key": Player.PressKey(Enum.Parse<KeyCode>(w[1], true)); break;
                case "screen": Screen(); break;
                case "quit": Player.Quit(); return 0;
                default: Console.WriteLine("unknown command " + w[0]); break;
            }
        }
        Player.Quit();
        return 0;
    }

    static Button[] ActiveButtons() => Player.SceneObjects()
        .Where(g => g.activeInHierarchy)
        .Select(g => g.GetComponent<Button>())
        .Where(b => b != null && b.enabled && b.interactable).ToArray();

    /// <summary>Taps the n-th active button on an object of that name, in scene order.</summary>
    static void Click(string name, int n)
    {
        var b = ActiveButtons().Where(x => x.name == name).Skip(n - 1).FirstOrDefault();
        if (b == null) Console.WriteLine("no button " + name);
        else Player.Click(b);
    }

    /// <summary>Every active Text and TextMesh as "name: text", then every active button as "[name]".</summary>
    static void Screen()
    {
        foreach (var g in Player.SceneObjects().Where(g => g.activeInHierarchy))
        {
            var t = g.GetComponent<Text>();
            if (t != null && t.enabled) Console.WriteLine(g.name + ": " + t.text.Replace("\n", "\\n"));
            var m = g.GetComponent<TextMesh>();
            if (m != null) Console.WriteLine(g.name + ": " + m.text.Replace("\n", "\\n"));
        }
        foreach (var b in ActiveButtons()) Console.WriteLine("[" + b.name + "]");
        Console.WriteLine();
    }
}

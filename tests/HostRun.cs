using System.Diagnostics;
using System.Text.Json.Nodes;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the built host in a fresh process with its own HOME, as a player would type.</summary>
sealed class HostRun
{
    public readonly string Home = Path.Combine(Path.GetTempPath(), "subway-test-" + Guid.NewGuid().ToString("N"));
    public string Saves => Path.Combine(Home, ".config", "unity3d", "DefaultCompany", "Subway");
    public string Output = "";

    /// <summary>Writes a save table before the start, from the bundled one changed by edit.</summary>
    public HostRun Table(string name, Action<JsonArray> edit)
    {
        Directory.CreateDirectory(Saves);
        string path = File.Exists(Path.Combine(Saves, name + ".json")) ? Path.Combine(Saves, name + ".json") : Path.Combine(Dir, "Resources", name + ".json");
        var rows = JsonNode.Parse(File.ReadAllText(path))!.AsArray();
        edit(rows);
        File.WriteAllText(Path.Combine(Saves, name + ".json"), rows.ToJsonString());
        return this;
    }

    /// <summary>The whole CityData written on quit.</summary>
    public JsonNode CityC() => JsonNode.Parse(File.ReadAllText(Path.Combine(Saves, "city_c")))!;

    public JsonArray Saved(string name) => JsonNode.Parse(File.ReadAllText(Path.Combine(Saves, name + ".json")))!.AsArray();

    /// <summary>Types the commands (one a line) and returns what the host printed.</summary>
    public string Run(string commands, int seed = 1)
    {
        Directory.CreateDirectory(Home);
        var psi = new ProcessStartInfo("dotnet", $"\"{Path.Combine(Dir, "Host.dll")}\" --seed {seed}")
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false,
        };
        psi.Environment["HOME"] = Home;
        using var p = Process.Start(psi)!;
        var err = p.StandardError.ReadToEndAsync();
        p.StandardInput.Write(commands.Replace("; ", "\n") + "\nquit\n");
        p.StandardInput.Close();
        Output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        err.Wait();
        return Output;
    }

    /// <summary>The screens printed by "screen", in order.</summary>
    public string[] Screens => Output.Split("\n\n", StringSplitOptions.RemoveEmptyEntries);

    /// <summary>The text shown under that name on a screen, or null.</summary>
    public static string? Shown(string screen, string name) =>
        screen.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();

    public static int Number(string text) => int.Parse(text.Replace(",", "").TrimEnd('$'));

    static string Dir => AppContext.BaseDirectory;
}

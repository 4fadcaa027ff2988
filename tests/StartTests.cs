/// <summary>The first start, a start from saved tables, and saving for the next start.</summary>
public class StartTests
{
    [Fact]
    public void FirstStartCopiesTablesAndShowsTheHud()
    {
        var h = new HostRun();
        h.Run("wait 3; screen");
        string s = h.Screens[0];
        // The first start copies all four tables into the per-run Saves folder.
        foreach (var t in new[] { "Card", "City", "Subways", "Stations" }) Assert.True(File.Exists(Path.Combine(h.Saves, t + ".json")), t);
        Assert.Equal("1,250", HostRun.Shown(s, "coins"));
        Assert.Equal("100", HostRun.Shown(s, "gems"));
        Assert.Equal("1", HostRun.Shown(s, "month"));
        // Only two stations are shown on a first start.
        Assert.Equal(new[] { "id: 1", "id: 2" }, s.Split('\n').Where(l => l.StartsWith("id: ")));
        Assert.Equal("100", HostRun.Shown(s, "milkcost"));
        Assert.Contains("[start]", s);
    }

    [Fact]
    public void SavedTablesAreShownAndKept()
    {
        // A saved season of 4 shows as month 5, and the coin count is shown with a thousands
        // separator.
        var h = new HostRun().Table("City", c => { c[0]!["coin"] = 4321; c[0]!["season"] = 4; });
        h.Run("wait 3; screen");
        Assert.Equal("4,321", HostRun.Shown(h.Screens[0], "coins"));
        Assert.Equal("5", HostRun.Shown(h.Screens[0], "month"));
    }

    [Fact]
    public void DepartureAndQuitSaveForTheNextStart()
    {
        var h = new HostRun();
        h.Run("wait 1; click milk; click start; wait 5; screen");
        int coins = (int)h.Saved("City")[0]!["coin"]!;
        // The milk upgrade costs 100 of the 1250 starting coins, so fares can only add to 1150.
        Assert.True(coins >= 1150, coins.ToString());
        Assert.Equal(2, (int)h.Saved("City")[0]!["milk_level"]!);
        Assert.Contains("\"milk_level\":2", File.ReadAllText(Path.Combine(h.Saves, "city_c")));
        // City.json under StreamingAssets lies in the build folder, outside the per-run Home.
        Assert.Contains("\"milk_level\":2", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "StreamingAssets", "City.json")));
        // A second Run on the same HostRun reuses its Home, so it starts from what the first one
        // saved.
        h.Run("wait 3; screen");
        Assert.Equal(coins, HostRun.Number(HostRun.Shown(h.Screens[0], "coins")!));
        Assert.Equal("200", HostRun.Shown(h.Screens[0], "milkcost"));
    }
}

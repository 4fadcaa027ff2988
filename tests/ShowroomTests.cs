/*
 * Tests the car showroom and the level-up panel through the host. Car rows are read as named
 * screen values, and the saved Subways and city rows are read from city_c after quit. The showroom
 * test walks one sequence: a refused purchase, a purchase of 1000 coins, switching cars, and
 * resuming the run. The level tests seed Subways exp just below a level and let one +40 stop cross
 * it, then read the panel and the showroom values.
 */
using System.Text.Json.Nodes;
using static HostRun;

/// <summary>The car showroom, buying and switching cars, and the level-up panel.</summary>
public class ShowroomTests
{

    [Fact]
    public void ShowroomPausesTheRunBuysAndSwitchesCars()
    {
        var h = new HostRun();
        // Screen 0 is taken mid-run, and screen 1 on opening the showroom. Screen 2 follows a buy
        // that is refused, 3 shows Sunny's price, and 4 follows the purchase. Screen 5 comes after
        // closenewcar and buy, 6 is taken 3 seconds after going back, and 7 12 seconds later.
        h.Run("wait 1; click start; wait 6; screen; click cars; wait 2; screen; click cargrid(Clone) 2; wait 2; click buy; wait 1; screen; "
            + "click cargrid(Clone) 1; wait 2; screen; click buy; wait 1; screen; click closenewcar; click buy; wait 1; screen; click back; wait 3; screen; wait 12; screen");
        var s = h.Screens;
        // The first car starts at level 1 with full durability 280/280, no repair time, and in
        // use.
        Assert.Equal(new[] { "Breeze", "lv1", "280", "+25%", "280/280", "00:00", "USING" },
            new[] { "carname", "carlevel", "carexp", "carbonus", "cardurable", "carrepair", "using" }.Select(n => Shown(s[1], n)));
        Assert.Equal("Sunny Lv2 Can Buy", Shown(s[2], "waitfor"));
        Assert.DoesNotContain("[closenewcar]", s[2]);
        Assert.Equal("Sunny", Shown(s[3], "carname"));
        Assert.Equal("1000$", Shown(s[3], "price"));
        Assert.Contains("[closenewcar]", s[4]);
        Assert.Contains("[sss]", s[4]);
        Assert.Equal("USING", Shown(s[5], "using"));
        Assert.DoesNotContain("[closenewcar]", s[5]);
        // Apart from the 1000 price, coins are unchanged from before the showroom, and no exp has
        // been gained 3 seconds after going back.
        Assert.Equal(Number(Shown(s[0], "coins")!) - 1000, Number(Shown(s[6], "coins")!));
        Assert.Equal("", Shown(s[6], "exp"));
        Assert.Equal("+40", Shown(s[7], "exp"));
        var c = h.CityC();
        Assert.Equal(2, (int)c["city"]![0]!["using_car"]!);
        // The next stop's +40 goes to the newly used car at index 1, and the third car stays
        // unused.
        Assert.Equal(40, (int)c["Subways"]![1]!["exp"]!);
        Assert.False((bool)c["Subways"]![2]!["used"]!);
    }

    [Fact]
    public void StopExperienceRaisesTheLevelAndThePanelCloses()
    {
        // One +40 stop from 5480 exp is enough to show the LV2 panel.
        var h = new HostRun().Table("Subways", t => t[0]!["exp"] = 5480);
        h.Run("wait 1; click start; wait 14; screen; wait 4; screen");
        var s = h.Screens;
        Assert.Equal("+40", Shown(s[0], "exp"));
        Assert.Equal(new[] { "Breeze", "LV2", "600", "+50" },
            new[] { "levelname", "levellv", "leveldurable", "leveladd" }.Select(n => Shown(s[0], n)));
        Assert.Contains("[levelcar]", s[0]);
        // Four seconds later the panel is gone.
        Assert.Null(Shown(s[1], "levellv"));
        Assert.Equal(2, (int)h.CityC()["Subways"]![0]!["level"]!);
    }

    [Fact]
    public void ExpDurabilityAndRepairTimeFollowTheLevel()
    {
        var h = new HostRun().Table("Subways", t =>
        {
            // From level 2 with 5530 exp, one stop gives LV3. The second car is marked used with
            // its durability worn down to 100.
            t[0]!["level"] = 2; t[0]!["exp"] = 5530;
            t[1]!["used"] = true; t[1]!["exp"] = 100; t[1]!["durable"] = 100;
        });
        h.Run("wait 1; click start; wait 14; screen; click levelcar; wait 2; screen; click sss; wait 2; screen");
        var s = h.Screens;
        Assert.Equal(new[] { "LV3", "700", "+100" }, new[] { "levellv", "leveldurable", "leveladd" }.Select(n => Shown(s[0], n)));
        Assert.Equal(new[] { "Breeze", "lv3", "500", "360/360", "00:00" },
            new[] { "carname", "carlevel", "carexp", "cardurable", "carrepair" }.Select(n => Shown(s[1], n)));
        Assert.Equal(new[] { "Sunny", "lv1", "180" }, new[] { "carname", "carlevel", "carexp" }.Select(n => Shown(s[2], n)));
        string[] d = Shown(s[2], "cardurable")!.Split('/');
        // The repair time shown is half the missing durability, in seconds, as mm:ss. For example,
        // 140/280 leaves (280 - 140) / 2 = 70 seconds, shown as "01:10".
        int left = (280 - int.Parse(d[0])) / 2;
        Assert.Equal("280", d[1]);
        Assert.InRange(int.Parse(d[0]), 120, 160);
        Assert.Equal($"{left / 60:00}:{left % 60:00}", Shown(s[2], "carrepair"));
    }
}

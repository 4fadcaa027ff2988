/// <summary>Upgrades, the game clock and production, and the cost, value and season rules.</summary>
public class UpgradeTests
{
    [Fact]
    public void UpgradesTakeTheCostAndShowTheNextLevel()
    {
        // Four upgrades at 100 each leave 50 of the 450 coins. The second milk click now costs 200
        // and is refused, so milk_level stays 2.
        var h = new HostRun().Table("City", c => c[0]!["coin"] = 450);
        h.Run("wait 1; click milk; click ice; click ticket; click ticketmax; click milk; wait 3; screen");
        string s = h.Screens[0];
        Assert.Equal("50", HostRun.Shown(s, "coins"));
        foreach (var (b, value) in new[] { ("milk", "6$"), ("ice", "6$"), ("ticket", "10$"), ("ticketmax", "20$") })
        {
            Assert.Equal("200", HostRun.Shown(s, b + "cost"));
            Assert.Equal(value, HostRun.Shown(s, b + "value"));
        }
        var city = h.CityC()["city"]![0]!;
        Assert.Equal(50, (int)city["coin"]!);
        Assert.Equal(2, (int)city["milk_level"]!);
        Assert.Equal(2, (int)city["ticket_maxlevel"]!);
    }

    [Fact]
    public void CostAndValueFollowTheRoundedPowerOfTheLevel()
    {
        // Each pair is the cost and value for a seeded level: milk 2 gives 200 and 6$, ice 3 gives
        // 400 and 12$, ticket 5 gives 700 and 35$, and ticketmax 10 gives 1600 and 160$.
        var h = new HostRun().Table("City", c => { c[0]!["milk_level"] = 2; c[0]!["ice_level"] = 3; c[0]!["ticket_level"] = 5; c[0]!["ticket_maxlevel"] = 10; });
        h.Run("wait 1; screen");
        string s = h.Screens[0];
        Assert.Equal(("200", "6$"), (HostRun.Shown(s, "milkcost"), HostRun.Shown(s, "milkvalue")));
        Assert.Equal(("400", "12$"), (HostRun.Shown(s, "icecost"), HostRun.Shown(s, "icevalue")));
        Assert.Equal(("700", "35$"), (HostRun.Shown(s, "ticketcost"), HostRun.Shown(s, "ticketvalue")));
        Assert.Equal(("1600", "160$"), (HostRun.Shown(s, "ticketmaxcost"), HostRun.Shown(s, "ticketmaxvalue")));
    }

    [Fact]
    public void ClockProducesMilkThatTheCoinCollectsAndMonthsBringAnEgg()
    {
        // Station 0's coin_ice is seeded at 40, so the ice count starts there.
        var h = new HostRun().Table("Stations", st => st[0]!["coin_ice"] = 40);
        h.Run("wait 10; screen; click milkcoin; click icecoin; wait 3; screen; wait 48; screen; wait 125; screen");
        string[] s = h.Screens;
        int milk = HostRun.Number(HostRun.Shown(s[0], "milkcount")!);
        Assert.Equal("18", HostRun.Shown(s[0], "milkplus"));
        // After 10 seconds, milk has grown by steps of 18 to at least 54.
        Assert.True(milk >= 54 && milk % 18 == 0, milk.ToString());
        Assert.Equal("40", HostRun.Shown(s[0], "icecount"));
        // Collecting both piles adds the milk and the 40 ice to the 1250 starting coins.
        Assert.Equal(1250 + milk + 40, HostRun.Number(HostRun.Shown(s[1], "coins")!));
        Assert.True(HostRun.Number(HostRun.Shown(s[1], "milkcount")!) < milk);
        Assert.Equal("0", HostRun.Shown(s[1], "icecount"));
        // The month is 1 at 13 seconds and 2 at 61 seconds, with no egg yet. It is 4 at 186
        // seconds, with one egg.
        Assert.Equal("1", HostRun.Shown(s[1], "month"));
        Assert.Equal("2", HostRun.Shown(s[2], "month"));
        Assert.Null(HostRun.Shown(s[2], "eggcount"));
        Assert.Equal("4", HostRun.Shown(s[3], "month"));
        Assert.Equal("1", HostRun.Shown(s[3], "eggcount"));
    }

    [Fact]
    public void SeasonDecidesWhatIsProduced()
    {
        // Each case holds (season, milk per step, ice per step), and null means the line is not
        // shown. Season 2 makes only milk, season 5 makes 3 of each, and season 6 makes only ice.
        foreach (var (season, milk, ice) in new[] { (2, "18", null), (5, "3", "3"), (6, null, "18") })
        {
            var h = new HostRun().Table("City", c => c[0]!["season"] = season);
            h.Run("wait 5; screen");
            Assert.Equal(milk, HostRun.Shown(h.Screens[0], "milkplus"));
            Assert.Equal(ice, HostRun.Shown(h.Screens[0], "iceplus"));
        }
    }
}

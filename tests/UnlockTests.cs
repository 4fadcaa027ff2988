/// <summary>The station challenge won and lost through the host, and its time formats.</summary>
public class UnlockTests
{
    [Fact]
    public void FaresReachTheTargetAndOpeningStartsTheNextChallenge()
    {
        // Setting the third station's challenge_coin to 20 lets one short run reach the target.
        var h = new HostRun().Table("Stations", st => st[2]!["challenge_coin"] = 20);
        h.Run("wait 1; screen; click start; wait 6; screen; click openstation; wait 3; screen; click fireworks; wait 2; screen");
        string[] s = h.Screens;
        Assert.DoesNotContain("[openstation]", s[0]);
        // The remaining coin count shows 0 once the target is met.
        Assert.Equal("Earn <color=#FC7900>0</color> Coin in", HostRun.Shown(s[1], "tasktext"));
        Assert.Contains("[openstation]", s[1]);
        Assert.Equal("Station Opened", HostRun.Shown(s[2], "bannertext"));
        Assert.Contains("[fireworks]", s[2]);
        Assert.Null(HostRun.Shown(s[2], "tasktext"));
        // Opening the station adds a third id and starts the next challenge with a 2000 coin
        // target.
        Assert.Equal(new[] { "id: 1", "id: 2", "id: 3" }, s[3].Split('\n').Where(l => l.StartsWith("id: ")));
        Assert.Contains("[start]", s[3]);
        Assert.Equal("Earn <color=#FC7900>2000</color> Coin in", HostRun.Shown(s[3], "tasktext"));
        Assert.StartsWith("00:14:5", HostRun.Shown(s[3], "tasktime"));
        var saved = h.Saved("Stations");
        Assert.True((bool)saved[2]!["used"]!);
        Assert.False((bool)saved[3]!["used"]!);
    }

    [Fact]
    public void TimeRunningOutShowsTheFailurePanelThenRestartsTheChallenge()
    {
        // A 20 second challenge runs out before the 22 second screen. The failure panel then
        // counts 10, then 5, and then the challenge restarts at 300 coins with most of its time
        // left.
        var h = new HostRun().Table("Stations", st => st[2]!["challenge_second"] = 20);
        h.Run("wait 22; screen; wait 5; screen; wait 6; screen");
        string[] s = h.Screens;
        Assert.Equal("10", HostRun.Shown(s[0], "failtime"));
        Assert.Null(HostRun.Shown(s[0], "tasktext"));
        Assert.Equal("5", HostRun.Shown(s[1], "failtime"));
        Assert.Null(HostRun.Shown(s[2], "failtime"));
        Assert.Equal("Earn <color=#FC7900>300</color> Coin in", HostRun.Shown(s[2], "tasktext"));
        Assert.True(HostRun.Number(HostRun.Shown(s[2], "ss")!) >= 18, HostRun.Shown(s[2], "tasktime"));
    }

    [Fact]
    public void ChallengeTimeShowsAsHoursMinutesSecondsAndTotalAsMinutesSeconds()
    {
        // Each case holds (seconds, time left as hh:mm:ss, total as mm:ss with minutes past 59).
        // For example, 3725 is 1 h 2 m 5 s, so "01:02:05" and "62:05".
        foreach (var (seconds, left, total) in new[] { (59, "00:00:59", "00:59"), (3725, "01:02:05", "62:05"), (36671, "10:11:11", "611:11") })
        {
            var h = new HostRun().Table("Stations", st => st[2]!["challenge_second"] = seconds);
            // The screen is taken with no wait, so the time left still equals the full challenge.
            h.Run("click unlock; screen");
            string s = h.Screens[0];
            Assert.Equal(left, HostRun.Shown(s, "tasktime"));
            Assert.Equal(left, HostRun.Shown(s, "challengeleft"));
            Assert.Equal(total, HostRun.Shown(s, "challengetotal"));
            Assert.Equal(left.Split(':'), new[] { HostRun.Shown(s, "hh"), HostRun.Shown(s, "mm"), HostRun.Shown(s, "ss") });
        }
    }
}

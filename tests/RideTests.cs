/*
 * Tests the train run. Most tests start the host through HostRun, time their taps with waits, and
 * check screens, the Saved tables and the raw city_c text. Buttons appear on a screen as "[name]",
 * so tests check whether a button is offered by looking for that text. The last two tests build
 * GameObjects in process and step UnityEngine.Player frames directly, to check a rider's steering
 * and the camera's follow and ease-back.
 */
using UnityEngine;

/// <summary>A run, the stop and its rating, auto driving, the doors, the mood, the camera.</summary>
public class RideTests
{
    /// <summary>
    /// Unlike Shown, this keeps the whole line with its "name: " prefix. Assertions therefore
    /// compare strings such as "ticket: +5".
    /// </summary>
    static string[] Lines(string screen, string name) => screen.Split('\n').Where(l => l.StartsWith(name + ": ")).ToArray();

    [Fact]
    public void StartBoardsRidersWhoPayAndTheTrainLeaves()
    {
        var h = new HostRun();
        h.Run("wait 1; click start; wait 1; screen; wait 5; screen");
        Assert.DoesNotContain("[start]", h.Screens[0]);
        // Boarding riders pay +5 or +7 on the default car.
        Assert.Contains(Lines(h.Screens[0], "ticket"), l => l == "ticket: +5" || l == "ticket: +7");
        int coins = HostRun.Number(HostRun.Shown(h.Screens[1], "coins")!);
        Assert.True(coins > 1250, coins.ToString());
        // The task counts down from a 300 coin target. For example, coins of 1262 leave 300 - 12 =
        // 288 to earn.
        Assert.Equal($"Earn <color=#FC7900>{300 - (coins - 1250)}</color> Coin in", HostRun.Shown(h.Screens[1], "tasktext"));
        Assert.Equal(coins, (int)h.Saved("City")[0]!["coin"]!);
    }

    [Fact]
    public void StopIsRatedByTheDistanceToThePlatform()
    {
        // Each case holds (seconds after start before tapping stop, rating, exp gained). Later
        // taps rate higher, from BAD at 10.7 to PERFECT at 11.12. The empty string means stop is
        // never tapped: the run waits 12.6 seconds and still gets BAD +40.
        var cases = new[] { ("10.7", "BAD", "+40"), ("10.86", "GOOD", "+100"), ("10.98", "GREAT", "+160"), ("11.12", "PERFECT", "+220"), ("", "BAD", "+40") };
        foreach (var (at, rating, exp) in cases)
        {
            var h = new HostRun();
            // The extra 0.1 seconds after stop lets the rating show before the screen is printed.
            h.Run(at == "" ? "wait 1; click start; wait 12.6; screen" : $"wait 1; click start; wait {at}; click stop; wait 0.1; screen");
            Assert.Equal(rating, HostRun.Shown(h.Screens[0], "rating"));
            Assert.Equal(exp, HostRun.Shown(h.Screens[0], "exp"));
        }
    }

    [Fact]
    public void AfterTheStopRidersBoardAtTheNextStation()
    {
        var h = new HostRun();
        h.Run("wait 1; click start; wait 11.12; click stop; wait 0.1; screen; wait 8; screen");
        Assert.Equal("PERFECT", HostRun.Shown(h.Screens[0], "rating"));
        // Coins rise at the next station, and using_site 2 is saved.
        Assert.True(HostRun.Number(HostRun.Shown(h.Screens[1], "coins")!) > HostRun.Number(HostRun.Shown(h.Screens[0], "coins")!));
        Assert.Equal(2, (int)h.Saved("City")[0]!["using_site"]!);
    }

    [Fact]
    public void NextStationTurnsBackAtTheEndsOfTheOpenLine()
    {
        // The last case runs four laps: 5, 4, 3, then back to 4 and on to 5 past the gap at 2.
        var cases = new[] { (2, "++---", 9, 1), (5, "++-++", 9, 4), (1, "++---", 9, 2), (5, "+-+++", 55, 5) };
        // Each character of open marks station i, from 0 to 4, as used ('+') or not. For example,
        // site 2 with "++---" has only stations 1 and 2 open, so the train turns back to 1.
        foreach (var (site, open, wait, next) in cases)
        {
            var h = new HostRun()
                .Table("City", c => c[0]!["using_site"] = site)
                .Table("Stations", s => { for (int i = 0; i < 5; i++) s[i]!["used"] = open[i] == '+'; s[1]!["challenge_second"] = 600; });
            h.Run($"wait 1; click start; wait {wait}");
            // Reads city_c as raw text and looks for the next site in its JSON.
            Assert.Contains($"\"using_site\":{next}", File.ReadAllText(Path.Combine(h.Saves, "city_c")));
        }
    }

    [Fact]
    public void AutoDrivingRunsLapsWithoutTaps()
    {
        var h = new HostRun();
        // Screens 0 and 2 are taken right after each toggle of auto, and screen 1 after 40 seconds
        // of driving.
        h.Run("wait 1; click auto; screen; click start; wait 40; screen; click auto; screen");
        Assert.Equal("Auto Driving", HostRun.Shown(h.Screens[0], "autotext"));
        Assert.Equal("Manual Driving", HostRun.Shown(h.Screens[2], "autotext"));
        // No stop or close-door button is offered at any point, because auto driving handles both.
        Assert.DoesNotContain("[stop]", h.Output);
        Assert.DoesNotContain("[closedoor]", h.Output);
        // A non-empty exp after 40 seconds shows that at least one stop was rated without a tap.
        Assert.NotEqual("", HostRun.Shown(h.Screens[1], "exp"));
        Assert.Contains("\"using_site\":1", File.ReadAllText(Path.Combine(h.Saves, "city_c")));
        Assert.True((int)h.Saved("Subways")[0]!["exp"]! > 0);
    }

    [Fact]
    public void CloseDoorButtonDepartsAtOnce()
    {
        var tapped = new HostRun();
        // Both runs take their last screen 24 seconds after launch (1 + 14.5 + 8.5 and 1 + 23).
        // Only the run that tapped closedoor has reached the next stop button by then.
        tapped.Run("wait 1; click start; wait 14.5; screen; click closedoor; wait 8.5; screen");
        Assert.Contains("[closedoor]", tapped.Screens[0]);
        Assert.Contains("[stop]", tapped.Screens[1]);
        var waited = new HostRun();
        waited.Run("wait 1; click start; wait 23; screen");
        Assert.DoesNotContain("[stop]", waited.Screens[0]);
    }

    [Fact]
    public void HappyRidersPayTheCarsBonus()
    {
        // Switches to car 3 and marks the third Subways row used. Tickets then pay +8 or +10
        // instead of +5 or +7.
        var h = new HostRun()
            .Table("City", c => c[0]!["using_car"] = 3)
            .Table("Subways", s => s[2]!["used"] = true);
        h.Run("wait 1; click start; wait 14.5; screen");
        Assert.NotEmpty(Lines(h.Screens[0], "ticket"));
        Assert.All(Lines(h.Screens[0], "ticket"), l => Assert.True(l == "ticket: +8" || l == "ticket: +10", l));
    }

    [Fact]
    public void AStuckRiderOutsideIsSteeredTowardTheDoor()
    {
        // A rider tagged PersonOutside starts at (5,0,1), about 1.22 from its ori of (6,0,0.3).
        // Its only path point lies away from that.
        var go = new GameObject("stuck");
        go.transform.tag = "PersonOutside";
        go.transform.position = new Vector3(5, 0, 1);
        var p = go.AddComponent<Person>();
        p.ori = new Vector3(6, 0, 0.3f);
        p.path.Add(new Vector3(5, 0, 3));
        float before = (go.transform.position - p.ori).magnitude;
        Player.Frame();
        // One frame must bring the rider closer to ori.
        Assert.True((go.transform.position - p.ori).magnitude < before, go.transform.position.ToString());
        UnityEngine.Object.Destroy(go);
    }

    [Fact]
    public void CameraFollowsTheTrainAndEasesBackAfterTheLapJump()
    {
        var train = new GameObject("camtrain");
        var camGo = new GameObject("camera");
        camGo.transform.position = new Vector3(0, 3, -6);
        var move = camGo.AddComponent<CameraMove>();
        move.target = train.transform;
        // Two frames let the camera settle on the train before it is moved.
        Player.Frame();
        Player.Frame();
        train.transform.position = new Vector3(30, 0, 0);
        Player.Frame();
        // After the train jumps to x = 30, one frame puts the camera at 30 - 12.5/30, about
        // 29.583.
        Assert.Equal(30 - 12.5f / 30, camGo.transform.position.x, 3);
        train.transform.position = new Vector3(50, 0, 0);
        Player.Frame();
        // Moving the train on to x = 50 leaves the camera 0.4 ahead of it.
        Assert.Equal(50.4f, camGo.transform.position.x, 3);
        train.transform.position = new Vector3(0, 0, 0);
        // ReCamera after the jump back to 0 puts the camera at 0.38 after one frame. It reaches
        // 0.2 after a further second of Player.Run.
        move.ReCamera();
        Player.Frame();
        Assert.Equal(0.4f - 0.02f, camGo.transform.position.x, 3);
        Player.Run(1);
        Assert.Equal(0.2f, camGo.transform.position.x, 3);
    }
}

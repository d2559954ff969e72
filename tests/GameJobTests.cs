/*
 * Xunit tests drive the game scene with text commands through GameTest's Play and check the
 * printed state with Shows and Balls. Each test starts from a freshly booted program with cleared
 * PlayerPrefs, so each one first plays "click newGame" to reach scene game. The public helpers
 * LaunchCycle, Repeat and Velocity are shared with GameRuleTests through a static import.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One short test for each job of scene game.</summary>
public class GameJobTests : GameTest
{
    /// <summary>
    /// The four star-trigger hits light every star and open the launch phase; the three sensor hits
    /// then raise the multiplier by one step.
    /// </summary>
    public static readonly string[] LaunchCycle =
    {
        "hit starTrigger1", "hit starTrigger2", "hit starTrigger3", "hit starTrigger4",
        "hit launchSensor1", "hit launchSensor2", "hit launchSensor3",
    };

    /// <summary>
    /// Joins the lines in order, times over: Repeat(2, "a", "b") gives a, b, a, b. Zero gives an
    /// empty array, and a negative count throws from Enumerable.Repeat.
    /// </summary>
    public static string[] Repeat(int times, params string[] lines) => Enumerable.Repeat(lines, times).SelectMany(l => l).ToArray();

    /// <summary>
    /// Vector2 is a value type, so a reading taken before a command can be compared with one taken
    /// after it.
    /// </summary>
    public static Vector2 Velocity() => Object.FindObjectOfType<Ball>().GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// Counts whole printed lines that match exactly, so a line that only contains the text is not
    /// counted.
    /// </summary>
    static int Count(string printed, string line) => printed.Split(Environment.NewLine).Count(l => l == line);

    [Fact]
    public void GameStartsWithOneBallAtTheLaunchPoint()
    {
        Play("click newGame");
        Shows("scene: game", "score: 0000", "ballCount: 2", "ball icons: on on off off off off",
            "end screen: hidden", "multiplier image: 0");
        // Comparing the whole ball list also proves there is exactly one ball.
        Assert.Equal(new[] { "ball: at (4.38, -2.611) mass 1 gravityScale 1 velocity (0, 0)" }, Balls());
    }

    [Fact]
    public void PlungerDropsAHeavyBallAndLaunches()
    {
        Play("click newGame", "press Space");
        // While Space is held, the ball sits 0.01 lower with mass 250, and the plunger is light.
        Shows("ball: at (4.38, -2.621) mass 250 gravityScale 1 velocity (0, 0)", "plunger mass: 0.07");
        Assert.Contains("sound: plunger", Play("release Space"));
        Shows("ball: at (4.38, -2.621) mass 1 gravityScale 1 velocity (0, 0)", "plunger mass: 1");
        Play("hit launchblocker");
        Shows("launcher: 1");
        // Once the launch blocker has been hit, the plunger makes no sound.
        Assert.DoesNotContain("sound: plunger", Play("press Space", "release Space"));
        Play("hit plunger");
        Shows("launcher: 0");
    }

    [Fact]
    public void FlippersRunTheirMotorsAndTurnTheStars()
    {
        Play("click newGame", "hit starTrigger1");
        // The sound is printed once, even though Z stays held across two frames.
        Assert.Equal(1, Count(Play("press Z", "frames 2"), "sound: lFlipper"));
        // The star lit by trigger 1 moves to the last place on a left-flipper press, and a
        // right-flipper press moves it back.
        Shows("flippers: left on right off", "stars: off off off on");
        Play("release Z", "press Slash");
        Shows("flippers: left off right on", "stars: on off off off");
        Play("release Slash");
        Shows("flippers: left off right off");
    }

    [Fact]
    public void PointsObjectsScoreOnContactAndEntry()
    {
        Play("click newGame", "hit target1", "hit lane1");
        // Lane 1 alone gives 5000 (as ScenesOpenRestartAndReturn shows), so target 1 adds 1000.
        // Points go to both score and pointsPerBall.
        Shows("score: 6000", "pointsPerBall: 6000");
    }

    [Fact]
    public void BumpersPushTheBallAwayButNotOnEveryTenthBottomHit()
    {
        Assert.Contains("sound: bumper1", Play("click newGame", "hit bumper1"));
        var pushed = Velocity();
        Assert.Equal(1.491, pushed.x, 3);
        Assert.Equal(-1.333, pushed.y, 3);
        Assert.Contains("sound: ting1", Play("hit ting1"));
        // The flipper hit comes first, so the bottom-bumper count starts at zero; nine hits then
        // leave the next one as the tenth.
        Play(Repeat(9, "hit bottomBumpers").Prepend("hit lFlipper").ToArray());
        var before = Velocity();
        Play("hit bottomBumpers");
        Assert.Equal(before, Velocity());
    }

    [Fact]
    public void LitStarsStartTheLaunchPhaseAndLitLaunchLightsRaiseTheMultiplier()
    {
        Play("click newGame", "hit starTrigger2");
        Shows("stars: off on off off");
        Play("hit starTrigger2");
        Shows("stars: off off off off", "launch lights: off off off");
        // Only the four star triggers are played, which opens the launch phase without lighting
        // any sensor.
        Play(LaunchCycle.Take(4).ToArray());
        Shows("stars: on on on on", "launch sensors: on", "launch lights: on on on");
        Play("hit launchSensor1", "hit launchSensor2");
        Shows("launch lights: lit lit on");
        Play("hit launchSensor3");
        Shows("stars: off off off off", "launch lights: off off off", "launch sensors: off", "multiplier: 1", "multiplier image: 1");
        // As with trigger 2 above, a second hit turns the star off again.
        Play("hit starTrigger4", "hit starTrigger4");
        Shows("stars: off off off off");
    }

    [Fact]
    public void DrainBanksPointsTimesTheMultiplierAndBringsTheNextBall()
    {
        Play("click newGame", "hit lane1");
        Play(LaunchCycle);
        Assert.Contains("sound: gameSystem", Play("move 0 -4"));
        // The score was already 5000 from lane 1. The drain adds pointsPerBall times the
        // multiplier, 5000 × 1, which gives 10000.
        Shows("score: 10000", "pointsPerBall: 0", "multiplier: 0", "multiplier image: 0", "ballCount: 1", "ball icons: on off off off off off");
        // The next ball waits 0.1 lower than the first one did.
        Assert.Equal(new[] { "ball: at (4.38, -2.711) mass 1 gravityScale 1 velocity (0, 0)" }, Balls());
    }

    [Fact]
    public void GameOverShowsTheScoreAndEntersTheTable()
    {
        PlayerPrefs.SetInt("hiScore1", 9000);
        PlayerPrefs.SetInt("hiScore2", 3000);
        // Three drains use up the balls, and one more frame lets the end screen and table update.
        Play("click newGame", "hit lane1", "move 0 -4", "move 0 -4", "move 0 -4", "frames 1");
        // 5000 is ranked between the stored 9000 and 3000.
        Shows("end screen: shown, score 5000", "hiScores: 9000 5000 3000 0 0", "launcher: 2");
        Assert.Empty(Balls());
    }

    [Fact]
    public void ScorePassingTwoMillionsAtOnceGivesTwoBalls()
    {
        Play("click newGame");
        Play(Repeat(40, "hit lane1").Concat(Repeat(4, LaunchCycle)).ToArray());
        Play("move 0 -4", "frames 2");
        // Forty lane hits give 200000, and four cycles raise the multiplier to 9. The drain adds
        // 1800000, for 2000000. That passes one and two million together, so ballCount goes 2 → 1
        // → 3.
        Shows("score: 2000000", "ballCount: 3", "ball icons: on on on off off off");
    }

    [Fact]
    public void HolesLightAndMultiballShutsTheWellWhenBothAreLit()
    {
        Play("click newGame", "hit leftHole");
        Shows("holes lit: left on right off");
        Play("hit singularity");
        Shows("blocker: closed", "multiball: True");
        Assert.Equal(2, Balls().Length);
        Play("hit rightHole");
        Shows("black hole: off", "gravity well: off", "blocker: open", "holes lit: left off right off");
    }

    [Fact]
    public void CheatTurnsFreeMovementOnAndOff()
    {
        Play("click newGame", "press LeftControl C X", "release LeftControl C X", "axis 1 0", "frames 9", "axis 0 0");
        // Nine frames on axis 1 move the ball 0.4 right, with gravity off.
        Shows("ball: at (4.78, -2.611) mass 1 gravityScale 0 velocity (0, 0)");
        Play("press LeftControl C X", "release LeftControl C X");
        Shows("ball: at (4.78, -2.611) mass 1 gravityScale 1 velocity (0, 0)");
    }
}

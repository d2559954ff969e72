/*
 * Xunit tests for the edge rules behind the game-scene jobs, reusing LaunchCycle, Repeat and
 * Velocity from GameJobTests.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameJobTests;

/// <summary>The rules and branches that the jobs of scene game rest on.</summary>
public class GameRuleTests : GameTest
{
    [Fact]
    public void FlipperKeyIndexOutsideTheMenuLeavesThatFlipperStill()
    {
        // With the stored index 3, none of the pressed keys moves the left flipper. Slash, the
        // right key, is not pressed.
        PlayerPrefs.SetInt("LFlipper", 3);
        Play("click newGame", "press Z Period T");
        Shows("flippers: left off right off");
    }

    [Fact]
    public void TwoLitStarsSideBySideTurnTogether()
    {
        // Left rotates the lit stars one place down, wrapping around: {1,2} becomes {1,4}. Right
        // rotates them up, so two presses give {1,4} → {1,2} → {2,3}.
        Play("click newGame", "hit starTrigger1", "hit starTrigger2", "press Z", "release Z");
        Shows("stars: on off off on");
        Play("press Slash", "release Slash", "press Slash", "release Slash");
        Shows("stars: off on on off");
    }

    [Fact]
    public void LaunchSensorsWaitForTheLaunchPhaseAndLitStarsStayLitInIt()
    {
        Play("click newGame");
        // Outside the launch phase a sensor reports no contact and lights nothing.
        Assert.Contains("no contact: launchSensor1", Play("hit launchSensor1"));
        Shows("launch lights: off off off");
        // In the launch phase, a hit on a lit star keeps it on instead of turning it off.
        Play(LaunchCycle.Take(4).Append("hit starTrigger1").ToArray());
        Shows("stars: on on on on");
    }

    [Fact]
    public void MultiplierStepsTo9AndStaysThere()
    {
        Play("click newGame");
        // Select is lazy, so the five cycles run in order only when ToArray is called inside the
        // assertion.
        var steps = Enumerable.Range(0, 5).Select(i =>
        {
            Play(LaunchCycle);
            return Object.FindObjectOfType<gameSystem>().multiplier;
        });
        // The multiplier steps 1, 2, 4, 9 and then stays at 9.
        Assert.Equal(new[] { 1, 2, 4, 9, 9 }, steps.ToArray());
        Shows("multiplier image: 4");
    }

    [Fact]
    public void LowScoreLeavesTheTableAndTheSaveRunsOnce()
    {
        // The stored table is 50000 down to 10000, so 5000 does not get in.
        for (int i = 1; i <= 5; i++) PlayerPrefs.SetInt("hiScore" + i, 60000 - 10000 * i);
        Play("click newGame", "hit lane1", "move 0 -4", "move 0 -4", "move 0 -4", "frames 3");
        Shows("hiScores: 50000 40000 30000 20000 10000");
        PlayerPrefs.SetInt("hiScore4", 0);
        PlayerPrefs.SetInt("hiScore5", 0);
        Play("click gameReset", "hit lane1", "hit lane1", "hit lane1", "move 0 -4", "move 0 -4", "move 0 -4", "frames 3");
        // 15000 takes fourth place only, and the fifth place stays 0, so the save did not run
        // twice.
        Shows("hiScores: 50000 40000 30000 15000 0");
    }

    [Fact]
    public void DrainDuringMultiballBringsNoBallButTheNextDoes()
    {
        // A drain during multiball ends it without a new ball, and ballCount stays 2.
        Play("click newGame", "hit singularity", "move 0 -4");
        Shows("multiball: False", "ballCount: 2");
        Assert.Single(Balls());
        Play("move 0 -4");
        Shows("ballCount: 1");
        Assert.Single(Balls());
    }

    [Fact]
    public void BothHolesLitAgainReopenTheBlackHoleAndWell()
    {
        // The first pair of hole hits after the singularity shuts the well, and the second pair
        // reopens it.
        Play("click newGame", "hit singularity", "hit leftHole", "hit rightHole", "hit leftHole", "hit rightHole");
        Shows("black hole: on", "gravity well: on", "holes lit: left off right off");
    }

    [Fact]
    public void FlipperHitRestartsTheBottomBumperCount()
    {
        Play("click newGame", "hit lFlipper");
        // The second flipper hit resets the count after nine bottom hits, so the final hit is the
        // first of a new count and does push.
        Play(Repeat(9, "hit bottomBumpers").Append("hit lFlipper").ToArray());
        var before = Velocity();
        Play("hit bottomBumpers");
        Assert.NotEqual(before, Velocity());
    }
}

using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs of scene game rest on.</summary>
public class GameRuleTests : GameTest
{
    static readonly string[] LaunchCycle =
    {
        "hit starTrigger1", "hit starTrigger2", "hit starTrigger3", "hit starTrigger4",
        "hit launchSensor1", "hit launchSensor2", "hit launchSensor3",
    };

    static Vector2 Velocity() => Object.FindObjectOfType<Ball>().GetComponent<Rigidbody2D>().velocity;

    [Fact]
    public void FlipperHitRestartsTheBottomBumperCount()
    {
        Play("click newGame", "hit lFlipper");
        Play(Enumerable.Repeat("hit bottomBumpers", 9).Append("hit lFlipper").ToArray());
        var before = Velocity();
        Play("hit bottomBumpers");
        Assert.NotEqual(before, Velocity());
    }

    [Fact]
    public void ScorePassingTwoMillionsAtOnceGivesTwoBalls()
    {
        Play("click newGame");
        Play(Enumerable.Repeat("hit lane1", 40).Concat(Enumerable.Repeat(LaunchCycle, 4).SelectMany(c => c)).ToArray());
        Play("move 0 -4", "frames 2");
        Shows("score: 2000000", "ballCount: 3", "ball icons: on on on off off off");
    }
}

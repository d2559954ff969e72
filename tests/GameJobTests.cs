using Xunit;

/// <summary>One short test for each job of scene game.</summary>
public class GameJobTests : GameTest
{
    [Fact]
    public void GameStartsWithOneBallAtTheLaunchPoint()
    {
        Play("click newGame");
        Shows("scene: game", "score: 0000", "ballCount: 2", "ball icons: on on off off off off",
            "end screen: hidden", "multiplier image: 0");
        Assert.Equal(new[] { "ball: at (4.38, -2.611) mass 1 gravityScale 1 velocity (0, 0)" }, Balls());
    }
}

/*
 * Xunit tests for scene Main, the menu. They check what boot stores, how the picked settings are
 * saved to PlayerPrefs and then choose the game keys, and how the menu's scene loads and quit
 * behave. Each test starts from cleared PlayerPrefs and a fresh boot, as GameTest sets up.
 */
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One short test for each job of the menu, scene Main.</summary>
public class MenuJobTests : GameTest
{
    [Fact]
    public void MenuOpensWithDefaultsAndStoredValues()
    {
        // These keys already exist straight after boot, before any command runs.
        foreach (var key in new[] { "hiScore1", "hiScore5", "res", "volume", "LFlipper", "RFlipper", "Plunger", "disSlp" })
            Assert.True(PlayerPrefs.HasKey(key), key);
        PlayerPrefs.SetInt("hiScore1", 700);
        PlayerPrefs.SetInt("RFlipper", 2);
        // Reloading reads back the values set directly in PlayerPrefs.
        Play("click gameReset");
        Shows("popup: shown", "rF: 2", "hiScores: 700 0 0 0 0");
    }

    [Fact]
    public void AnyKeyHidesThePopupForGoodAndCtrlNReloads()
    {
        // The instance is kept to prove that Ctrl+N builds a new menu, while the dismissed popup
        // stays hidden.
        var menu = Object.FindObjectOfType<systemScript>();
        Play("press T", "release T");
        Shows("popup: hidden");
        Assert.Contains("load scene: Main", Play("press LeftControl N", "release LeftControl N"));
        Assert.NotSame(menu, Object.FindObjectOfType<systemScript>());
        Shows("popup: hidden");
    }

    [Fact]
    public void SavedSettingsChooseTheGameKeys()
    {
        // "click set" saves every pick at once, as the following asserts read back.
        Play("pick res 2", "pick vol -10", "pick lF 2", "pick rF 1", "pick plunger 1", "click set");
        Assert.Equal(new[] { 2, 2, 1, 1 }, new[] { PlayerPrefs.GetInt("res"), PlayerPrefs.GetInt("LFlipper"), PlayerPrefs.GetInt("RFlipper"), PlayerPrefs.GetInt("Plunger") });
        Assert.Equal(-10f, PlayerPrefs.GetFloat("volume"));
        // With the saved choices, these keys move both flippers and the plunger.
        Play("click newGame", "press T X Comma");
        Shows("flippers: left on right on", "plunger mass: 0.07");
    }

    [Fact]
    public void ResolutionOptionsSetTheirSizesWindowed()
    {
        Assert.Contains("resolution: 960x768 windowed", Play("pick res 1"));
        Assert.Contains("resolution: 750x600 windowed", Play("pick res 2"));
        // Options 0 to 2 map to these three sizes, each one windowed.
        Assert.Contains("resolution: 1280x1024 windowed", Play("pick res 0"));
    }

    [Fact]
    public void VolumeGoesToTheMixerAlsoWhenTheMenuOpens()
    {
        Play("pick vol -30");
        Shows("volume: -30");
        // After saving and reopening, both the picker and the mixer show -30.
        Play("click set", "click gameReset");
        Shows("vol: -30", "volume: -30");
    }

    [Fact]
    public void ResetScoreZeroesAllFive()
    {
        for (int i = 1; i <= 5; i++) PlayerPrefs.SetInt("hiScore" + i, 100 * i);
        Play("click gameReset", "click resetScore");
        Shows("hiScores: 0 0 0 0 0");
        Assert.Equal(0, PlayerPrefs.GetInt("hiScore5"));
    }

    [Fact]
    public void ScenesOpenRestartAndReturn()
    {
        Play("click newGame", "hit lane1");
        Shows("scene: game", "score: 5000");
        Play("click gameReset");
        Shows("scene: game", "score: 0000");
        Play("click mainMenu");
        Shows("scene: Main");
    }

    [Fact]
    public void QuitEndsTheRunAndClearsThePopupFlag()
    {
        Play("press T", "release T");
        Assert.Contains("quit", Play("click quitGame"));
        // Quitting resets the popup flag to 0, even though the popup was dismissed first.
        Assert.True(Application.quitting);
        Assert.Equal(0, PlayerPrefs.GetInt("disSlp"));
    }
}

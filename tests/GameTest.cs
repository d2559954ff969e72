using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as the example does, from a fresh Main scene and cleared PlayerPrefs, and plays
/// through the example's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        foreach (var key in Enum.GetValues<KeyCode>()) Input.Release(key);
        Program.Boot();
    }

    /// <summary>Runs the command lines and returns what they printed.</summary>
    protected string Play(params string[] lines)
    {
        var start = output.GetStringBuilder().Length;
        foreach (var line in lines) Program.Run(line);
        return output.ToString().Substring(start);
    }

    protected static void Shows(params string[] lines)
    {
        var shown = Program.Show().Split(Environment.NewLine);
        foreach (var line in lines) Assert.Contains(line, shown);
    }

    protected static string[] Balls() => Program.Show().Split(Environment.NewLine).Where(line => line.StartsWith("ball:")).ToArray();

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("exception", output.ToString());
    }
}

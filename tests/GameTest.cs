using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new game as the example does and drives it with the example's commands.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Program.Boot();
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Program.Run(line);
    }

    protected static GameObject Find(string name)
    {
        return Engine.Find(name);
    }

    protected static List<string> Sent
    {
        get { return GSSdk.Instance.sent; }
    }

    /// <summary>From the menu through the selection screen to the track, as a player goes.</summary>
    protected static void ToTrack(int track)
    {
        Run("frames 1", "send MainMenu RaceBtnUp", "frames 2", "send Selection SelectTrack " + track, "frames 251");
        Assert.Equal(2, Application.loadedLevel);
    }
}

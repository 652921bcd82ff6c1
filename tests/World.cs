using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// A test's world: the game launched anew with its own save folder.
static class World
{
    // Before the first scene (the framework's calls made by the test itself).
    public static void Fresh()
    {
        // A new GUID folder per test keeps saves from leaking between tests.
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
        Game.Launch();
    }

    // At the first scene "main" (or the scene named), as the player starts it.
    public static void FreshGame(string aScene = "main")
    {
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "tests-" + Guid.NewGuid().ToString("N"));
        Game.Start(aScene);
    }

    // Frames until the condition holds (files and requests load on their own threads).
    public static void Until(Func<bool> aDone)
    {
        // This checks at most 1000 times, about 5 seconds of 5 ms sleeps.
        for (int i = 0; i < 1000 && !aDone(); i++)
        {
            Thread.Sleep(5);
            EngineHost.Step();
        }
        // Asserting again makes a timeout fail the test instead of passing silently.
        Assert.True(aDone());
    }
}

using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>What the game's tests share: a data folder of their own (GAME_DATA_PATH) for saves and settings, removed after each test, and finding an object by name.</summary>
public abstract class GameTest : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
    }

    public virtual void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    /// <summary>What a new run of the program starts from: no save loaded, the settings read again from PlayerPrefs, no inspect type chosen.</summary>
    protected static void NewProcess()
    {
        typeof(PlayerPrefManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        PlayerData.Load(new PlayerData());
        InspectModeTracker.currentInspectType = null;
    }

    /// <summary>Fails when the log holds any of the markers, showing the log from that marker on.</summary>
    protected static void AssertNoneLogged(string log, params string[] markers)
    {
        foreach (string marker in markers)
        {
            int at = log.IndexOf(marker);
            Assert.True(at < 0, at < 0 ? "" : log.Substring(at, Math.Min(1500, log.Length - at)));
        }
    }

    /// <summary>The first object of that name, active or not; null when there is none.</summary>
    protected static GameObject Find(string name)
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
            if (t.name == name) return t.gameObject;
        return null;
    }
}

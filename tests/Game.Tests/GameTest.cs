using System;
using System.IO;
using UnityEngine;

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

    /// <summary>The first object of that name, active or not; null when there is none.</summary>
    protected static GameObject Find(string name)
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
            if (t.name == name) return t.gameObject;
        return null;
    }
}

using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

[Collection("Engine")]
public class OlderTests : IDisposable
{
    readonly string dir = Path.Combine(Path.GetTempPath(), "older-test-" + Guid.NewGuid().ToString("N"));
    readonly ITestOutputHelper output;

    public OlderTests(ITestOutputHelper output)
    {
        this.output = output;
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
        if (Directory.Exists(dir)) Directory.Delete(dir, true);
    }

    [Fact]
    public void Smoke()
    {
        PlayerData save = new PlayerData { currentScene = "Main", labHasBeenUnlocked = true };
        Start(save, "Plant_Henbane", "Plant_Yarrow", "Plant_Bogbean", "Plant_Wolfsbane");
        output.WriteLine(GameHost.Command("look"));
        output.WriteLine(GameHost.Command("wait 1"));
    }

    /// <summary>Starts the game with a save that owns the plants, on its shelf, then loads the save's scene as the older title's Continue does.</summary>
    void Start(PlayerData save, params string[] plants)
    {
        for (int i = 0; i < plants.Length; i++)
        {
            PlayerData.Load(save);
            output.WriteLine(GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data")));
            break;
        }
        foreach (string name in plants)
        {
            PlantData plant = GameData.Get<PlantData>(name);
            save.OnPlantCollected(plant.plantID);
            save.UpdatePlantInfo(plant.plantID, 0, new Vector3(-500 + 120 * save.plantsOwned.Count, 0, 0));
        }
        output.WriteLine(GameHost.Command("wait 8"));
        LoadingScreen.LoadScene(save.currentScene);
        output.WriteLine(GameHost.Command("wait 1"));
        Assert.Equal(save.currentScene, SceneManager.GetActiveScene().name);
    }
}

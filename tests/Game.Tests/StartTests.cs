/*
 * Runs a fresh save through the game's start flow by sending text commands to GameHost. It records
 * the name of each scene as it loads, then checks the scene order, the intro flag and what the
 * shop holds at the end. A temporary data directory is put in GAME_DATA_PATH before any game code
 * runs. The finally block unhooks the handler, clears the variable and deletes the directory even
 * when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

[Collection("Engine")]
public class StartTests
{
    [Fact]
    public void NewGameGoesFromSplashThroughIntroToShop()
    {
        string dir = Path.Combine(Path.GetTempPath(), "start-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        List<string> scenes = new List<string>();
        UnityAction<Scene, LoadSceneMode> onLoaded = (scene, mode) => scenes.Add(scene.name);
        // Subscribed before GameHost.Start so the very first load, Scene_Loading, is captured,
        // since the expected list begins with it.
        SceneManager.sceneLoaded += onLoaded;
        try
        {
            PlayerData.Load(new PlayerData());
            GameHost.Start(Path.Combine(AppContext.BaseDirectory, "data"));
            GameHost.Command("wait 8");
            Assert.Equal("Titles", SceneManager.GetActiveScene().name);
            Assert.Contains("[StartGameButton]", GameHost.Command("look"));

            GameHost.Command("click StartGameButton");
            string intro = GameHost.Command("wait 2");
            Assert.Equal("Scene_Intro", SceneManager.GetActiveScene().name);
            Assert.Contains("My uncle left me his plant shop", intro);
            // Still false while the intro is showing; it only turns true once the intro has been
            // played through.
            Assert.False(PlayerData.currentSave.hasSeenIntro);
            // Three Continue clicks, each followed by a wait, step through the intro pages until
            // the game moves on to Scene_Main.
            for (int i = 0; i < 3; i++)
            {
                GameHost.Command("click Button_Continue");
                GameHost.Command("wait 3");
            }
            GameHost.Command("wait 2");

            // Sequence equality, so a scene loading twice, an extra scene or a different order
            // fails the test.
            Assert.Equal(new[] { "Scene_Loading", "Titles", "Scene_Intro", "Scene_Main" }, scenes);
            Assert.True(PlayerData.currentSave.hasSeenIntro);
            Assert.True(PlayerData.currentSave.ItemIsOwned(GameData.Get<ItemData>("Mandrake")));
            string shop = GameHost.Command("look");
            Assert.Contains("item ItemWrapper_Mandrake on Shelf_1", shop);
            Assert.Contains("item ItemWrapper_Letter_Welcome on Desk", shop);
        }
        finally
        {
            SceneManager.sceneLoaded -= onLoaded;
            Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }
    }
}

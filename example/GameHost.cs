using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Example.Scenes;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The engine's part: registers the scene builders, loads the data, loads the first scene and runs the frame loop;
    /// takes the player's commands and returns what the player would see (logs, scenes loaded, texts that changed).
    /// </summary>
    public static class GameHost
    {
        public const string FirstScene = "Scene_Loading";
        const float Pause = 0.5f;
        static readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();

        public static string Start(string dataDir)
        {
            return Capture(() =>
            {
                Engine.Reset();
                shown.Clear();
                GameData.Load(Path.Combine(dataDir, "game.json"));
                SceneManager.RegisterBuilder(FirstScene, Scene_Loading.Build);
                SceneManager.RegisterBuilder("Titles", Titles.Build);
                SceneManager.RegisterBuilder("Scene_TitleMenu", Titles.Build);
                SceneManager.RegisterBuilder("Scene_Intro", Scene_Intro.Build);
                SceneManager.RegisterBuilder("Scene_Main", Scene_Main.Build);
                SceneManager.RegisterBuilder("Scene_EndOfDay", Scene_EndOfDay.Build);
                SceneManager.RegisterBuilder("Scene_GameOver", Scene_GameOver.Build);
                SceneManager.RegisterBuilder("Scene_Diary", Scene_Diary.Build);
                SceneManager.RegisterBuilder("Scene_EndGameSummary", Scene_EndGameSummary.Build);
                SceneManager.RegisterBuilder("Scene_HeartOfTheShop", Scene_HeartOfTheShop.Build);
                SceneManager.RegisterBuilder("Main", Main.Build);
                SceneManager.RegisterBuilder("EndOfGame_Diary", EndOfGame_Diary.Build);
                SceneManager.RegisterBuilder("EndOfGame", Scenes.EndOfGame.Build);
                SceneManager.RegisterBuilder("GameOver", OlderGameOver.Build);
                SceneManager.LoadScene(FirstScene);
                Engine.Run(Pause);
            });
        }

        /// <summary>One player command: click NAME, drag ITEM LOCATION, key ACTION, move X Y, wait SECONDS, look.</summary>
        public static string Command(string line)
        {
            return Capture(() =>
            {
                string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) return;
                switch (w[0])
                {
                    case "click":
                        GameObject target = Find(w[1]);
                        if (target != null) EventSystem.Click(target);
                        break;
                    case "drag":
                        GameObject item = Find(w[1]), to = Find(w[2]);
                        if (item != null && to != null) Drag(item, to);
                        break;
                    case "key":
                        Key(w[1]);
                        break;
                    case "move":
                        Move(new Vector2(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture)));
                        break;
                    case "wait":
                        Engine.Run(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "look":
                        Look();
                        return;
                    default:
                        Console.WriteLine("Commands: click NAME, drag ITEM LOCATION, key ACTION, move X Y, wait SECONDS, look, quit");
                        return;
                }
                Engine.Run(Pause);
            });
        }

        static void Key(string name)
        {
            InputAction action = InputManager.controls.FindAction(name);
            if (action != null)
            {
                if (!action.Perform()) Console.WriteLine("(" + name + " is not enabled now)");
                return;
            }
            UnityEngine.InputSystem.Key key;
            if (!Enum.TryParse(name, true, out key)) { Console.WriteLine("No action or key '" + name + "'"); return; }
            Keyboard.current[key].Press();
            Engine.Step(1f / 60f);
            Keyboard.current[key].Release();
        }

        /// <summary>The mouse moves to a screen point over ten frames, as a hand would.</summary>
        static void Move(Vector2 to)
        {
            Vector2 from = Mouse.current.position.ReadValue();
            for (int i = 1; i <= 10; i++)
            {
                Vector2 at = from + (to - from) * (i / 10f);
                Mouse.current.delta.Set(at - Mouse.current.position.ReadValue());
                Mouse.current.position.Set(at);
                Engine.Step(1f / 60f);
            }
            Mouse.current.delta.Set(Vector2.zero);
        }

        /// <summary>The mouse presses on the item, moves over the location for a few frames and lets go there.</summary>
        static void Drag(GameObject item, GameObject to)
        {
            Vector2 from = ScreenPos(item), dest = ScreenPos(to);
            Mouse.current.position.Set(from);
            Mouse.current.leftButton.Press();
            EventSystem.BeginDrag(item, from);
            Engine.Step(1f / 60f);
            Mouse.current.position.Set(dest);
            EventSystem.DragTo(dest);
            Engine.Run(0.2f);
            Mouse.current.leftButton.Release();
            EventSystem.EndDrag(to, dest);
        }

        static Vector2 ScreenPos(GameObject go)
        {
            return Camera.main != null ? (Vector2)Camera.main.WorldToScreenPoint(go.transform.position) : (Vector2)go.transform.position;
        }

        static GameObject Find(string name)
        {
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t.name == name) return t.gameObject;
            Console.WriteLine("Nothing named '" + name + "' on screen.");
            return null;
        }

        static void Look()
        {
            Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
            foreach (KeyValuePair<Component, string> t in Texts())
                if (t.Value.Length > 0 && t.Key.GetComponentInParent<Button>() == null) Console.WriteLine("  " + t.Key.name + ": " + t.Value);
            foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>())
            {
                TMP_Text label = b.GetComponentInChildren<TMP_Text>();
                if (b.interactable) Console.WriteLine("  [" + b.name + "]" + (label != null ? " " + Visible(label.text) : ""));
            }
            foreach (Item i in UnityEngine.Object.FindObjectsOfType<Item>())
                Console.WriteLine("  item " + i.name + (i.currentLocation != null ? " on " + i.currentLocation.name : ""));
        }

        static List<KeyValuePair<Component, string>> Texts()
        {
            List<KeyValuePair<Component, string>> texts = new List<KeyValuePair<Component, string>>();
            foreach (TMP_Text t in UnityEngine.Object.FindObjectsOfType<TMP_Text>()) texts.Add(new KeyValuePair<Component, string>(t, Visible(t.text)));
            foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>()) texts.Add(new KeyValuePair<Component, string>(t, Visible(t.text)));
            return texts;
        }

        /// <summary>The text as shown, without its rich-text tags.</summary>
        static string Visible(string text)
        {
            return Regex.Replace(text, "<[^>]*>", "");
        }

        /// <summary>Runs the work with the console captured (the game's Debug logs), then adds the texts on screen that changed.</summary>
        static string Capture(Action work)
        {
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                work();
                foreach (KeyValuePair<Component, string> t in Texts())
                {
                    string before;
                    if (t.Value.Length == 0 || (shown.TryGetValue(t.Key, out before) && before == t.Value)) continue;
                    shown[t.Key] = t.Value;
                    Console.WriteLine("  \"" + t.Value + "\"  (" + t.Key.name + ")");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}

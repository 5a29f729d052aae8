using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Example.Scenes;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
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

        public static string Start(string dataDir, string firstScene = FirstScene)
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
                SceneManager.RegisterBuilder("StoryViewer", StoryViewer.Build);
                SceneManager.LoadScene(firstScene);
                Engine.Run(Pause);
            });
        }

        /// <summary>
        /// One player command: click NAME (NAME#k: the k-th of that name), rclick NAME, drag ITEM LOCATION, press NAME, move X Y, release,
        /// key ACTION, type TEXT, pad CONTROL [X Y], button OBJECT METHOD, wait SECONDS, look.
        /// </summary>
        public static string Command(string line)
        {
            return Capture(() =>
            {
                string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) return;
                switch (w[0])
                {
                    case "click":
                    case "rclick":
                        GameObject target = Find(w[1]);
                        if (target != null) EventSystem.Click(target, ScreenPos(target), w[0] == "click" ? PointerEventData.InputButton.Left : PointerEventData.InputButton.Right);
                        break;
                    case "press":
                        GameObject pressed = Find(w[1]);
                        if (pressed == null) break;
                        PlayerMouse.position.Set(ScreenPos(pressed));
                        PlayerMouse.leftButton.Press();
                        EventSystem.PointerMove(ScreenPos(pressed));
                        EventSystem.PointerDown(pressed);
                        return;
                    case "release":
                        PlayerMouse.leftButton.Release();
                        EventSystem.PointerUp(EventSystem.PointerMove(PlayerMouse.position.ReadValue()));
                        break;
                    case "drag":
                        GameObject item = Find(w[1]), to = Find(w[2]);
                        if (item != null && to != null) Drag(item, to);
                        break;
                    case "key":
                        Key(w[1]);
                        break;
                    case "type":
                        foreach (char c in line.Trim().Substring(4).TrimStart()) InputSystem.QueueTextEvent(Keyboard.current, c);
                        break;
                    case "pad":
                        Pad(w);
                        break;
                    case "button":
                        InspectorButton(w[1], w[2]);
                        break;
                    case "move":
                        Move(new Vector2(Number(w[1]), Number(w[2])));
                        if (PlayerMouse.leftButton.isPressed) return;
                        break;
                    case "wait":
                        Engine.Run(Number(w[1]));
                        break;
                    case "look":
                        Look();
                        return;
                    default:
                        Console.WriteLine("Commands: click NAME[#k], rclick NAME, drag ITEM LOCATION, press NAME, move X Y, release, key ACTION, type TEXT, pad CONTROL [X Y], button OBJECT METHOD, wait SECONDS, look, quit");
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

        /// <summary>The player's own mouse, the first one plugged in (the gamepad's software cursor adds a virtual one).</summary>
        static Mouse PlayerMouse
        {
            get
            {
                foreach (InputDevice d in InputSystem.devices)
                    if (d is Mouse m) return m;
                return null;
            }
        }

        static float Number(string word) => float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);

        /// <summary>A gamepad (plugged in if there is none) has a button pressed, or a stick held at X Y for half a second.</summary>
        static void Pad(string[] w)
        {
            Gamepad pad = Gamepad.current ?? InputSystem.AddDevice<Gamepad>();
            InputControl control = pad.TryGetChildControl(w[1]);
            if (control is ButtonControl button)
            {
                button.Press();
                Engine.Step(1f / 60f);
                button.Release();
            }
            else if (control is Vector2Control stick && w.Length > 3)
            {
                stick.Set(new Vector2(Number(w[2]), Number(w[3])));
                Engine.Run(Pause);
                stick.Set(Vector2.zero);
            }
            else Console.WriteLine("No gamepad button or stick '" + w[1] + "'");
        }

        /// <summary>Presses an inspector button: the [Button] method of that name on a component of the object, as the editor does.</summary>
        static void InspectorButton(string name, string method)
        {
            GameObject go = Find(name);
            if (go == null) return;
            foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (m == null || !m.IsDefined(typeof(NaughtyAttributes.ButtonAttribute), true)) continue;
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
            Console.WriteLine("No button '" + method + "' on " + name);
        }

        /// <summary>The mouse moves to a screen point over ten frames, as a hand would; what it passes over gets enter and exit, and a held press drags.</summary>
        static void Move(Vector2 to)
        {
            Vector2 from = PlayerMouse.position.ReadValue();
            for (int i = 1; i <= 10; i++)
            {
                Vector2 at = from + (to - from) * (i / 10f);
                PlayerMouse.delta.Set(at - PlayerMouse.position.ReadValue());
                PlayerMouse.position.Set(at);
                EventSystem.PointerMove(at);
                Engine.Step(1f / 60f);
            }
            PlayerMouse.delta.Set(Vector2.zero);
        }

        /// <summary>The mouse presses on the item, moves over the location for a few frames and lets go there.</summary>
        static void Drag(GameObject item, GameObject to)
        {
            Vector2 from = ScreenPos(item), dest = ScreenPos(to);
            PlayerMouse.position.Set(from);
            PlayerMouse.leftButton.Press();
            EventSystem.BeginDrag(item, from);
            Engine.Step(1f / 60f);
            PlayerMouse.position.Set(dest);
            EventSystem.DragTo(dest);
            Engine.Run(0.2f);
            PlayerMouse.leftButton.Release();
            EventSystem.EndDrag(to, dest);
        }

        /// <summary>Where the object shows on screen: through its root canvas's camera (none for an overlay canvas), else the main camera.</summary>
        static Vector2 ScreenPos(GameObject go)
        {
            Camera cam = go.GetComponentInParent<Canvas>() == null ? Camera.main : EventSystem.EventCameraOf(go);
            return RectTransformUtility.WorldToScreenPoint(cam, go.transform.position);
        }

        /// <summary>The object of that name on screen; NAME#k is the k-th of that name, in the order look lists them.</summary>
        static GameObject Find(string name)
        {
            string[] parts = name.Split('#');
            int k = parts.Length > 1 ? int.Parse(parts[1]) : 1;
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (t.name == parts[0] && --k == 0) return t.gameObject;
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
                if (b.interactable) Console.WriteLine("  [" + Numbered(b.gameObject) + "]" + (label != null ? " " + Visible(label.text) : ""));
            }
            foreach (Item i in UnityEngine.Object.FindObjectsOfType<Item>())
                Console.WriteLine("  item " + i.name + (i.currentLocation != null ? " on " + i.currentLocation.name : ""));
            foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image>())
                if (i.isActiveAndEnabled && i.raycastTarget && i.sprite != null) Console.WriteLine("  image " + Numbered(i.gameObject) + ": " + i.sprite.name);
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
                if (TakesPointer(t.gameObject))
                {
                    Vector2 at = ScreenPos(t.gameObject);
                    Console.WriteLine("  pointer " + Numbered(t.gameObject) + " at " + Mathf.RoundToInt(at.x) + " " + Mathf.RoundToInt(at.y));
                }
        }

        /// <summary>An object, neither button nor item, that takes pointer events or (a heart puzzle's dot) watches the pointer.</summary>
        static bool TakesPointer(GameObject go)
        {
            if (go.GetComponent<Button>() != null || go.GetComponent<Item>() != null) return false;
            foreach (Behaviour b in go.GetComponents<Behaviour>())
                if ((b is IEventSystemHandler || b is Dot) && b.isActiveAndEnabled) return true;
            return false;
        }

        /// <summary>The object's name, with #k when several objects on screen share it (as click NAME#k takes it).</summary>
        static string Numbered(GameObject go)
        {
            int k = 0, count = 0;
            foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
            {
                if (t.name != go.name) continue;
                count++;
                if (t.gameObject == go) k = count;
            }
            return count > 1 ? go.name + "#" + k : go.name;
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

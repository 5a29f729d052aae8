/*
 * Builds the whole shop scene in code, starting with two cameras and the canvas, all inactive. The
 * shared services come next: the token timers, the reward collector and the wrong-plant handler.
 * The desk, lab, viewer, book, envelope, endings and map follow, in an order that gives each
 * builder the parts it needs. The reward collector is created early but only learns of the desk,
 * lab, shelving and book at the end, because those are built after it. The cameras and root are
 * activated last, so every component wakes with its references already set.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The older shop ("Main"): the desk and its cameras, the plant shelves, the plant book, the lab, the magic viewer, the grid map with its
    /// events, the endings and the epilogue. Built inactive and woken at the end, as a scene load wakes its objects.
    /// </summary>
    public static class Main
    {
        public static void Build()
        {
            Older.PlantModels();
            GameObject cam = Obj("Main Camera", null, false);
            cam.tag = "MainCamera";
            Camera camera = Add<Camera>(cam);
            camera.orthographic = true;
            cam.transform.position = new Vector3(0, 0, -10);
            // An orthographic size of half the screen height makes one world unit one pixel tall.
            // On a 1080-pixel screen, for example, the size is 540.
            CameraSizeHandler size = Add<CameraSizeHandler>(cam, "defaultSize", Screen.height / 2f);
            GameObject cam3D = Obj("Camera_3D", null, false);
            Camera camera3D = Add<Camera>(cam3D);

            GameObject root = Common.Canvas("OlderShop");
            root.SetActive(false);
            root.transform.position = Vector3.zero;
            Canvas canvas = root.GetComponent<Canvas>();
            // Screen Space Camera renders the canvas through the orthographic main camera set as
            // its worldCamera.
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = camera;
            Older.Phrases(root);
            Add<ModeTracker>("ModeTracker", root);
            Common.Narration(root);
            // FindObjectOfType returns an active PlayerInput that is already loaded, or null if
            // there is none. It must run before the desk, endings and map builders, which receive
            // the result.
            PlayerInput input = Object.FindObjectOfType<PlayerInput>();

            // Each timer raises its own event when a token lands: explore tokens raise
            // OnExploreTokenApplied and dread tokens raise OnDreadTokenApplied.
            EventTimer exploreTimer = Timer("ExploreTimer", root, "OnExploreTokenApplied");
            EventTimer dreadTimer = Timer("DreadTimer", root, "OnDreadTokenApplied");
            Add<TokenTracker>(root, "dread", dreadTimer, "explore", exploreTimer);
            RewardCollector rewards = Add<RewardCollector>("RewardCollector", root, "allPlants", GameData.Get<AllPlantData>("AllPlants"), "topCanvas", root.transform,
                "exploreTimer", exploreTimer, "dreadTimer", dreadTimer, "newPlantDisplayPrefab", NewPlantDisplay());
            WrongPlantHandler wrong = Add<WrongPlantHandler>("WrongPlantHandler", root, "rewardCollector", rewards);

            GameObject visit = Obj("CharacterVisit", root, false);
            CharacterEvent characterEvent = Add<CharacterEvent>(visit, "speechHandler", Add<SpeechHandler>(visit, "speechContainer", Obj("Speech", visit).transform));
            CharacterVisitHandler visits = Add<CharacterVisitHandler>(visit, "characterEvent", characterEvent);

            RectTransform drag = (RectTransform)Obj("DragContainer", root).transform;
            PlantShelving shelving;
            // MainDesk.Build also returns the shelving through out. It is used here only in the
            // reward wiring at the end.
            Desk desk = MainDesk.Build(root, camera3D, input, exploreTimer, drag, out shelving);
            Lab lab = MainLab.Build(root, rewards, wrong, characterEvent);
            MainViewer.Build(desk.itemAreas[0].gameObject);
            PageTextureCreator pages;
            PlantBook book = MainDesk.Book(root, desk, out pages);
            MainEnvelope.Build(root, desk);
            EndingHandler ending = MainEndings.Build(root, input, wrong, characterEvent, visits);
            MainMap.Build(root, camera, size, desk, lab, ending, exploreTimer, input);
            // This lookup includes inactive objects, because the MapEvent object is created
            // inactive and root is still off. It must come after MainMap.Build.
            Scene_Main_Hints.HintButtons(root, characterEvent, root.GetComponentInChildren<MapEvent>(true));
            // The reward collector was added before these parts existed, so its fields are filled
            // in here once all of them are built.
            Set(rewards, "desk", desk, "lab", lab, "plantShelving", shelving, "plantBook", book, "pageTextureCreator", pages);
            // Moving the drag container to the last sibling makes it draw above every other child
            // of the canvas.
            drag.SetAsLastSibling();

            cam.SetActive(true);
            cam3D.SetActive(true);
            root.SetActive(true);
        }

        /// <summary>A meter of tokens (the explore or dread timer): earned tokens fly into it, each raising the given event as it lands.</summary>
        static EventTimer Timer(string name, GameObject root, string tokenApplied)
        {
            GameObject go = Obj(name, root);
            // The token prefab is named after its timer, for example ExploreTimerToken. Its
            // TokenMover holds the event that this timer raises.
            GameObject token = Prefab(name + "Token");
            Add<Image>(token);
            Add<TokenMover>(token, "onTokenAppliedEvent", GameData.Get<GameEvent>(tokenApplied));
            // TokenEffect gets the timer's own transform as its target and root as its parent.
            TokenEffect effect = Add<TokenEffect>(go, "tokenPrefab", token, "target", go.transform, "parent", root.transform);
            return Add<EventTimer>(go, "tokenEffect", effect);
        }

        /// <summary>The panel that shows a plant or elixir just gained, with its OK button.</summary>
        static GameObject NewPlantDisplay()
        {
            GameObject go = Prefab("NewPlantAcquired");
            GameObject main = Obj("Main", go);
            RawImage image = Add<RawImage>("Image_RT", go);
            image.material = Older.Material("Dissolve");
            GameObject rays = Obj("PlantAndRays", main);
            GameObject plants = Obj("Plants", main);
            NewPlantAcquired display = Add<NewPlantAcquired>(go, "text_Acquired", Text("Text_Acquired", main), "mainContainer", main, "image_RT", image,
                "image_Plant", Add<Image>("Image_Plant", plants), "plantAndRayContainer", rays, "plantContainer", plants);
            // button_OK is an object held by the display, so it can only be set once the display
            // exists.
            Set(display.button_OK, "button_Standalone", Older.Button("Button_NewPlantOK", main, "OK"));
            return go;
        }
    }
}

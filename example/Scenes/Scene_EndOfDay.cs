/*
 * Builds the end-of-day scene around an orthographic main camera and one canvas. Each day's clue
 * card first gets a circular path and a card front if it has none. The 3D card, the tracing setup,
 * the prologue and a Continue button come next, and EndOfDayHandler is handed all of them with the
 * days data and the transition. The camera must exist before Path runs, because Path reads
 * Camera.main. The 3D card must exist before Path too, because Path keeps it.
 */
using System.Collections.Generic;
using Febucci.UI;
using PathCreation;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// Between days: the day's title, the prologue text, the day's clue card whose symbol the player traces along its path
    /// (world units, seen by an orthographic camera), the card turning 3D, then Continue to the next day.
    /// </summary>
    public static class Scene_EndOfDay
    {
        public static void Build()
        {
            // Tagged MainCamera so that Camera.main returns it; at z = -10 it looks along +z
            // towards the content at z = 0.
            GameObject cam = Obj("Main Camera");
            cam.tag = "MainCamera";
            Camera camera = Add<Camera>(cam);
            camera.orthographic = true;
            cam.transform.position = new Vector3(0f, 0f, -10f);
            Add<CameraSizeHandler>(cam);

            GameObject canvas = Common.Canvas("EndOfDay");
            Add<ActiveCanvasSetter>(canvas, "canvasType", CanvasType.MainGame);
            DaysData days = GameData.Get<DaysData>("DaysData");
            ScreenTransition transition = Common.Transition(canvas);
            Add<DayTextSetter>(canvas, "allDays", days, "text", Text("Text_Day", canvas));
            // Runs for every day, but ClueCard returns early for a missing clue or one whose path
            // is already set, so a clue used on several days is built once.
            foreach (Day day in days.days) ClueCard(day.clueAtEndOfDay);

            GameObject card = Obj("Card3D", canvas);
            MeshRenderer mesh = Add<MeshRenderer>("Mesh", card);
            mesh.material = new Material(Shader.Find("Card3D"));
            // The same Card3D instance goes to Path and to EndOfDayHandler; it carries its mesh
            // renderer, a fade group and the impact particles object.
            Card3D card3D = Add<Card3D>(card, "meshRenderer", mesh, "anims", Common.Group(card, Common.Fade(card, 0f, 1f, 1.5f)), "onImpactParticleEffects", Obj("ImpactParticles", card));
            PathLineDrawing path = Path(canvas, days, card3D);

            GameObject prologue = Obj("Prologue", canvas);
            // The chapter button and the prologue text are prefabs handed to PrologueHandler,
            // separate from the Chapters and Texts containers it also receives.
            GameObject chapter = Prefab("PrologueChapterButton");
            Add<Image>(chapter);
            GameObject text = Prefab("PrologueText");
            PrologueHandler prologueHandler = Add<PrologueHandler>(prologue, "daysData", days,
                "prefab_ChapterButton", Add<PrologueChapterButton>(chapter, "image_Outline", Add<Image>("Outline", chapter), "text_ChapterNumber", Text("Text_Number", chapter)),
                "prefab_Dot", Prefab("Dot"), "chapterButtonContainer", Obj("Chapters", prologue).transform, "text_DayNumber", Text("Text_DayNumber", prologue),
                "prefab_PrologueText", Add<PrologueText>(text, "text", Add<TMPro.TextMeshProUGUI>(text), "typewriter", Add<TypewriterByCharacter>(text)),
                "textContainer", Obj("Texts", prologue).transform, "magnifyingGlass", Obj("MagnifyingGlass", prologue), "entryAnims", Common.Group(prologue, Common.Fade(prologue, 0f, 1f)));

            AnimationGroup anims;
            // Uses this file's own Continue, not Common.Continue; its fade group is passed on as
            // continueButtonAnims.
            DynamicUIButton cont = Continue(canvas, out anims);
            Add<EndOfDayHandler>(canvas, "allDays", days, "card3D", card3D, "button_Continue", cont, "continueButtonAnims", anims,
                "prologueHandler", prologueHandler, "pathLineDrawing", path, "screenTransition", transition);
        }

        /// <summary>Continue: a button for mouse and keyboard, one showing the gamepad's button for gamepads (the UI Submit action).</summary>
        static DynamicUIButton Continue(GameObject canvas, out AnimationGroup anims)
        {
            // Both buttons sit under one Continue object, so a single group covers their two
            // fades.
            GameObject cont = Obj("Continue", canvas);
            GameObject mouse = Button("Button_Continue", cont, L("UI/continue"));
            GameObject pad = Button("Button_Continue_Gamepad", cont, "(B) " + L("UI/continue"));
            anims = Common.Group(cont, Common.Fade(mouse, 0f, 1f), Common.Fade(pad, 0f, 1f));
            // The UI map's Submit action is wrapped in an InputActionReference; each item pairs a
            // Button with the control scheme it belongs to.
            return Add<DynamicUIButton>(cont, "actionReference", InputActionReference.Create(InputManager.controls.UI.Submit), "items", new[] {
                new ItemWithControlScheme<Button> { item = mouse.GetComponent<Button>(), controlScheme = SystemSpecificControlScheme.MouseAndKeyboard },
                new ItemWithControlScheme<Button> { item = pad.GetComponent<Button>(), controlScheme = SystemSpecificControlScheme.GenericGamepad } });
        }

        /// <summary>The software cursor that gamepad players move with the stick.</summary>
        static SoftwareCursor Cursor(GameObject canvas)
        {
            GameObject go = Obj("SoftwareCursor", canvas);
            // The cursor image is on the cursor object itself, whose transform is also given as
            // cursorTransform, together with the canvas and its transform.
            return Add<SoftwareCursor>(go, "cursorImage", Add<Image>(go), "playerInput", Object.FindObjectOfType<PlayerInput>(),
                "cursorTransform", go.transform, "canvas", canvas.GetComponent<Canvas>(), "canvasRectTransform", canvas.transform);
        }

        /// <summary>The tracing: the line tip, the dots along the path, the mask revealing the symbol, the magnifying glass, the 2D card and its renderer.</summary>
        static PathLineDrawing Path(GameObject canvas, DaysData days, Card3D card3D)
        {
            GameObject go = Obj("PathLineDrawing", canvas);
            // The world origin, the same centre the clue paths are built around.
            go.transform.position = Vector3.zero;
            GameObject line = Prefab("LineTip");
            Common.Group(line, Common.Fade(line, 1f, 0f, 0.3f));
            GameObject dot = Prefab("LineDot");
            // Each dot gets a 2D physics collider of radius 0.05 world units.
            Add<CircleCollider2D>(dot).radius = 0.05f;
            GameObject dotImage = Obj("Image", dot);
            Add<Image>(dotImage);
            Add<DotObject>(dot, "canvasGroup", Add<CanvasGroup>(dot), "image", Add<Image>(dotImage), "anim", Common.Fade(dot, 1f, 0f, 0.3f));
            GameObject spiral = Prefab("Spiral");
            GameObject glass = Obj("MagnifyingGlass", go);
            // The magnifying glass starts four units below the centre.
            glass.transform.position = new Vector3(0f, -4f, 0f);
            GameObject card2D = Obj("Card2D", go);
            GameObject symbol = Obj("Symbol", card2D);
            GameObject renderCam = Obj("CardCamera", go);
            // A second orthographic camera, handed to PageTextureCreator as its cam.
            Add<Camera>(renderCam).orthographic = true;
            GameObject lineImage = Obj("Line", card2D);
            ((RectTransform)lineImage.transform).sizeDelta = new Vector2(6f, 6f);
            // Camera.main is the camera tagged at the start of Build, so its CameraSizeHandler is
            // found; without a MainCamera-tagged camera Camera.main is null and this line throws.
            return Add<PathLineDrawing>(go, "settingsCanvasGroup", Add<CanvasGroup>("Settings", canvas), "mainCameraSizeHandler", Camera.main.GetComponent<CameraSizeHandler>(),
                "allDays", days, "textureCreator", Add<PageTextureCreator>(go, "cam", renderCam.GetComponent<Camera>()),
                "onCompleteAnims", Common.Group(symbol, Common.Fade(symbol, 0f, 1f)), "onCompleteAnimsOut", Common.Group(card2D),
                "completedObjects", new[] { Obj("Completed", go) }, "trailsObject", Obj("Trails", go), "card_2D", card2D, "card_3D", card3D,
                "prefab_Spiral", Add<SpiralMover>(spiral), "startPointNotification", Obj("StartPoint", go), "startPointEffect", Obj("StartPointEffect", go),
                "prefab_Line", line, "image_Symbol", Add<Image>(symbol), "image_CardBack", Add<Image>("CardBack", card2D),
                "lineDrawingMask", Add<LineDrawingTextureMask>(lineImage, "textureToDraw", new Texture2D(64, 64), "image_Line", Add<Image>(lineImage)),
                "prefab_LineDot", dot.GetComponent<DotObject>(), "magnifyingGlass", glass, "anim_MagnifyingGlassInOut", Common.Fade(glass, 1f, 0f, 0.3f),
                "softwareCursor", Cursor(canvas));
        }

        /// <summary>The clue card's path (a closed loop round the card's centre, in world units) and its front, as the card's prefabs hold them.</summary>
        static void ClueCard(ClueCardData clue)
        {
            if (clue == null || clue.prefab_Path != null) return;
            GameObject path = Prefab(clue.name + "_Path");
            List<Vector3> points = new List<Vector3>();
            // 24 points spaced evenly round a circle of radius 2. The step is 2π/24, so i = 6
            // gives angle π/2 and the point (0, 2), and i = 12 gives (-2, 0).
            for (int i = 0; i < 24; i++)
            {
                float a = Mathf.PI * 2f * i / 24f;
                points.Add(new Vector3(Mathf.Cos(a) * 2f, Mathf.Sin(a) * 2f, 0f));
            }
            path.transform.position = Vector3.zero;
            // isClosed joins point 23 back to point 0. Storing the path on the clue data is what
            // makes later calls for the same clue return early.
            clue.prefab_Path = Add<PathCreator>(path, "points", points, "isClosed", true);
            clue.prefab_CardFront = Prefab(clue.name + "_Front");
            Add<Image>(clue.prefab_CardFront);
        }
    }
}

/*
 * Builds the dice game-over scene. A physics tray with five rigidbody dice is a root object
 * outside the canvas. The canvas holds the seal of five targets, three side bars, the paw, the
 * planchette and the buttons. DiceMiniGameManager receives all of these with the tooltips and
 * animations. One DiceFaceData of seven blank sprites is shared by the seal and every target.
 * ResetButton is added last because it is handed the finished manager.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The game over: the dice game. Five dice thrown onto a floor, a seal of five targets to claim with them, three side
    /// bars of hits; Roll, Bank, Reset (after a loss) and Continue (after a win, back to the shop).
    /// </summary>
    public static class Scene_GameOver
    {
        /// <summary>
        /// Physics layer of the tray floor; each die's floorLayer mask is 1 &lt;&lt; 8 = 256, a
        /// mask with only this layer's bit set.
        /// </summary>
        const int FloorLayer = 8;

        public static void Build()
        {
            GameObject canvas = Common.Canvas("GameOver");
            ScreenTransition transition = Common.Transition(canvas);
            Hints(canvas);
            // Six faces, one per side of a die, plus a seventh for anyFace.
            DiceFaceData faces = Asset<DiceFaceData>("DiceFaces", "faces", new[] { Face(), Face(), Face(), Face(), Face(), Face() }, "anyFace", Face());
            TooltipData diceTooltip = GameData.Get<TooltipData>("Tooltip_Dice");

            DiceRoller roller = DiceTray(diceTooltip);
            GameObject pieces = Obj("Pieces", canvas);
            GameObject sealGo = Obj("Seal", pieces);
            SealTarget[] targets = new SealTarget[5];
            // Names count from 1: index 0 becomes SealTarget1.
            for (int i = 0; i < targets.Length; i++) targets[i] = Target(sealGo, i, faces);
            // The seal keeps the five targets in the order made above, with the shared face data
            // and its three sigil images.
            Seal seal = Add<Seal>(sealGo, "radialLayout", Add<RadialLayout>(sealGo), "image_Sigil_Tint", Add<Image>("Sigil_Tint", sealGo),
                "image_Sigil_Bevel", Add<Image>("Sigil_Bevel", sealGo), "image_Sigil_White", Add<Image>("Sigil_White", sealGo), "faceData", faces, "targets", targets);

            GameOverSideBar[] bars = new GameOverSideBar[3];
            for (int i = 0; i < bars.Length; i++) bars[i] = SideBar(pieces, i);

            GameObject pawGo = Obj("CatPaw", canvas);
            JupitersPawAnimator paw = Add<JupitersPawAnimator>(pawGo, "skeletonGraphic", Add<SkeletonGraphic>(pawGo), "anim_MoveInOut", Common.Fade(pawGo, 0f, 1f, 0.3f), "anim_PawSwipe", "swipe");
            GameObject planchette = Obj("Planchette", pieces);

            // Only Roll and Bank get the selection visuals; Continue and Reset are plain buttons.
            // RollButton is tied straight to the dice roller.
            GameObject roll = Selectable(Button("RollButton", canvas, L("UI/roll")));
            Add<RollButton>(roll, "diceRoller", roller);
            GameObject bank = Selectable(Button("BankButton", canvas, L("UI/bank")));
            GameObject cont = Button("ContinueButton", canvas, L("UI/continue"));
            // Continue loads Scene_Main through the screen transition with stopAllMusic set.
            Add<GotoNewSceneButton>(cont, "sceneName", "Scene_Main", "screenTransition", transition, "stopAllMusic", true);
            GameObject reset = Button("ResetButton", canvas, L("UI/reset"));
            GameObject rotating = Obj("SealGlow", canvas);

            DiceMiniGameManager game = Add<DiceMiniGameManager>(canvas, "tintColours", new[] { new Color(0.5f, 0.1f, 0.1f), new Color(0.2f, 0.1f, 0.4f) },
                "tintableSections", new[] { Add<Image>("Tint", canvas) }, "narration_GameOver", "UI/gameOver",
                "tooltip_Dice", diceTooltip, "prefab_DiceLockTooltip", Prefab("DiceLockTooltip"), "diceLockTooltipContainer", Obj("DiceLockTooltips", canvas).transform,
                "tooltip_Death", GameData.Get<TooltipData>("Tooltip_Death"), "tooltip_Wild", GameData.Get<TooltipData>("Tooltip_Wild"), "tooltip_Seal", GameData.Get<TooltipData>("Tooltip_Seal"),
                "resetButton", reset, "continueButton", cont, "seal", seal, "rollButton", roll, "button_Bank", bank.GetComponent<Button>(),
                "toSetActiveOnComplete", new[] { rotating }, "anims_MovePieces", Common.Group(pieces, Common.Fade(pieces, 0f, 1f)), "anim_MoveSealUp", Common.Fade(sealGo, 0f, 1f),
                "rotatorsToRotateOnComplete", new[] { Add<Rotator>(rotating) }, "trails", Obj("Trails", canvas),
                "diceRoller", roller, "jupitersPaw", paw, "planchette", planchette,
                "anim_PlanchetteBounce", Common.Fade(Obj("PlanchetteBounce", planchette), 0f, 1f, 0.3f), "anim_PlanchetteEnter", Common.Fade(planchette, 0f, 1f), "sideBars", bars);
            // Added only after the manager exists, since ResetButton is handed it.
            Add<ResetButton>(reset, "diceGame", game);
        }

        /// <summary>A button that shows when it is the selection (gamepad navigation, or the mouse over it): highlight, flourishes, label colour.</summary>
        static GameObject Selectable(GameObject button)
        {
            GameObject highlight = Obj("Highlight", button);
            // The button must carry a TextMeshProUGUI on itself or a child; otherwise
            // GetComponentInChildren returns null and label.gameObject throws. The unselected
            // label colour is a muted tan, the selected one white.
            TMPro.TextMeshProUGUI label = button.GetComponentInChildren<TMPro.TextMeshProUGUI>();
            Add<ButtonSelectHandler>(button, "leftAndRightFlourishes", Obj("Flourishes", button), "background", Obj("Background", button), "highlight", highlight,
                "highlightAnim", Common.Fade(highlight, 0f, 1f, 0.2f), "text_ButtonLabel", label, "textAnim", Common.Fade(label.gameObject, 0.6f, 1f, 0.2f),
                "color_Unselected", new Color(0.6f, 0.55f, 0.5f), "color_Selected", Color.white);
            return button;
        }

        /// <summary>Narration lines and tooltips of this scene.</summary>
        static void Hints(GameObject canvas)
        {
            Common.Narration(canvas);
            GameObject tooltip = Prefab("GameOverTooltip");
            GameOverTooltip t = Add<GameOverTooltip>(tooltip, "text_Tooltip", Text("Text_Tooltip", tooltip), "image_Icon2", Add<Image>("Icon2", tooltip));
            Add<TooltipHandler>("TooltipHandler", canvas, "prefab_Tooltip", t);
        }

        /// <summary>The tray: its floor (along +z, away from the camera), its four sides, and five dice above the floor.</summary>
        static DiceRoller DiceTray(TooltipData tooltip)
        {
            // Built as a scene root at the origin, so the world positions set on its children
            // below equal their local ones.
            GameObject tray = new GameObject("DiceTray");
            GameObject floor = new GameObject("Floor");
            floor.transform.SetParent(tray.transform, false);
            floor.tag = "Floor";
            floor.layer = FloorLayer;
            // A 200 by 200 slab, 10 deep, centred at z = 5.8. Its near face is at z = 0.8, where
            // the near faces of the dice lie: they start at z = 0 with a half-size of 0.8.
            floor.transform.position = new Vector3(0f, 0f, 5.8f);
            floor.AddComponent<BoxCollider>().size = new Vector3(200f, 200f, 10f);
            // Each wall is 90 deep and centred at z = -40, so it reaches from z = -85 to z = 5.
            // The sides at x = ±15 and the top and bottom at y = ±11 enclose the dice's starting
            // row.
            Wall(tray, new Vector3(-15f, 0f, -40f), new Vector3(2f, 40f, 90f));
            Wall(tray, new Vector3(15f, 0f, -40f), new Vector3(2f, 40f, 90f));
            Wall(tray, new Vector3(0f, -11f, -40f), new Vector3(40f, 2f, 90f));
            Wall(tray, new Vector3(0f, 11f, -40f), new Vector3(40f, 2f, 90f));
            Transform container = new GameObject("DiceContainer").transform;
            container.SetParent(tray.transform, false);
            // One URP lit material shared by all five dice meshes.
            Material material = new Material(Shader.Find("Universal Render Pipeline/Lit"));
            Dice[] dice = new Dice[5];
            for (int i = 0; i < dice.Length; i++)
            {
                GameObject go = new GameObject("Dice" + (i + 1));
                go.transform.SetParent(tray.transform, false);
                // Dice are spaced 2.5 apart along x: i = 0 gives x = -5, i = 2 gives 0 and i = 4
                // gives 5, all at y = -6 and z = 0.
                go.transform.position = new Vector3((i - 2) * 2.5f, -6f, 0f);
                go.tag = "Dice";
                go.AddComponent<BoxCollider>().size = Vector3.one * 1.6f;
                Rigidbody body = Add<Rigidbody>(go);
                body.mass = 10f;
                body.drag = 1f;
                GameObject mesh = new GameObject("Mesh");
                mesh.transform.SetParent(go.transform, false);
                MeshRenderer renderer = Add<MeshRenderer>(mesh);
                renderer.material = material;
                GameObject label = Obj("DiceCanvas" + (i + 1), go);
                GameObject hold = Button("HoldButton", label, "");
                // diceLayer is mask 1, Unity's layer 0. All five dice share one container, one
                // tooltip and one material, and each gets its own hold button and highlight under
                // its DiceCanvas.
                dice[i] = Add<Dice>(go, "tooltip_Dice", tooltip, "button", hold.GetComponent<Button>(), "highlight", Obj("Highlight", label),
                    "container", container, "floorLayer", (LayerMask)(1 << FloorLayer), "diceLayer", (LayerMask)1, "canvasTransform", label.transform, "meshRenderer", renderer);
            }
            // DiceRoller gets the dice in creation order, Dice1 first.
            return Add<DiceRoller>(tray, "dice3D", dice);
        }

        /// <summary>A side of the tray that keeps the dice in.</summary>
        static void Wall(GameObject tray, Vector3 position, Vector3 size)
        {
            GameObject wall = new GameObject("Wall");
            wall.transform.SetParent(tray.transform, false);
            wall.transform.position = position;
            // Only a collider, with no renderer.
            wall.AddComponent<BoxCollider>().size = size;
        }

        /// <summary>A seal target: its claim button, highlights, the symbols of the dice it asks for, and its claim animations.</summary>
        static SealTarget Target(GameObject seal, int index, DiceFaceData faces)
        {
            GameObject go = Obj("SealTarget" + (index + 1), seal);
            GameObject symbol = Prefab("TargetDice");
            TargetDice targetDice = Add<TargetDice>(symbol, "faceData", faces, "image_DiceFace", Add<Image>(symbol), "anim", Common.Fade(symbol, 0f, 1f, 0.3f));
            GameObject claimed = Obj("OnClaim", go);
            GameObject symbols = Obj("Symbols", go);
            // dividers is an array of four null sprite slots. The OnClaim visuals fade in through
            // their own group, and the Symbols object, which has the radial layout, gets a
            // separate group as onClaimTargetOutAnims.
            return Add<SealTarget>(go, "button_ClaimTarget", Button("ClaimButton", go, "").GetComponent<Button>(), "preClaimHighlight", Obj("PreClaimHighlight", go),
                "prefab_TargetDice", targetDice, "radialLayout", Add<RadialLayout>(symbols), "preBankHighlight", Obj("PreBankHighlight", go),
                "image_Divider", Add<Image>("Divider", go), "dividers", new Sprite[4], "onClaimVisuals", claimed, "trails", Obj("Trails", go),
                "onClaimTargetInAnims", Common.Group(claimed, Common.Fade(claimed, 0f, 1f, 0.5f)), "onClaimTargetOutAnims", Common.Group(symbols, Common.Fade(symbols, 0f, 1f, 0.5f)));
        }

        /// <summary>A side bar of three hit slots; the third hit fills it.</summary>
        static GameOverSideBar SideBar(GameObject parent, int index)
        {
            GameObject go = Obj("SideBar" + (index + 1), parent);
            GameObject triple = Obj("TripleSlot", go);
            // Three slots per bar, each fading its own Filled child. The triple slot as a whole
            // gets a group as anim_TripleSlot, next to a separate SingleSlot object.
            SideBarSlot[] slots = new SideBarSlot[3];
            for (int i = 0; i < slots.Length; i++)
            {
                GameObject slot = Obj("Slot" + (i + 1), triple);
                GameObject filled = Obj("Filled", slot);
                slots[i] = Add<SideBarSlot>(slot, "anim", Common.Fade(filled, 0f, 1f, 0.3f), "filled", filled);
            }
            return Add<GameOverSideBar>(go, "prefab_HitNotifier", Prefab("HitNotifier"), "transform_HitNotifierContainer", Obj("Hits", go).transform,
                "tripleSlot", triple, "singleSlot", Obj("SingleSlot", go), "slots", slots, "anim_TripleSlot", Common.Group(triple, Common.Fade(triple, 1f, 0f, 0.5f)));
        }

        /// <summary>
        /// A 64 by 64 sprite on a new texture, with its pivot at the centre (0.5, 0.5).
        /// </summary>
        static Sprite Face()
        {
            return Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
        }
    }
}

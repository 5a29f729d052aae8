/*
 * Builds the hint interface on the canvas in a fixed order. First comes the gameplay tooltip bar,
 * then a Tooltip prefab handed to TooltipHandler, then narration (only when no active
 * NarrationHandler is found), then the hint buttons, and last the shop navigation tooltips.
 * HintButtons takes the CharacterEvent and MapEvent it finds already in the scene. HoverHint,
 * Place and Sprite are small helpers that the cat and puzzle builders import statically.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The shop's hints: the gameplay tooltip bar (fed by TooltipHoverOver), the hover tooltips (TooltipHandler), the
    /// narration lines, the repeat-hint button and the navigation and drawer hints of the later days.
    /// </summary>
    public static class Scene_Main_Hints
    {
        public static void Build(GameObject canvas, VaultItemArea vaultItemArea)
        {
            GameObject bar = Obj("GameplayTooltip", canvas);
            GameObject tip = Obj("TooltipBar", bar);
            // The bar is 800×40 at (960, 320). Its text does not take raycasts.
            Place(tip, 960, 320, 800, 40);
            TextMeshProUGUI tipText = Text("Text_Tooltips", tip);
            tipText.raycastTarget = false;
            // The bar's animation group fades the bar itself, built with 0, 1 and 0.2.
            Add<GameplayTooltipHandler>(bar, "tooltipObj", tip, "tooltipAnims", Common.Group(tip, Common.Fade(tip, 0f, 1f, 0.2f)), "text_Tooltips", tipText);

            GameObject tooltip = Prefab("Tooltip");
            Image icon = Add<Image>("Icon", tooltip);
            Tooltip shown = Add<Tooltip>(tooltip, "text_Tooltip", Text("Text_Tooltip", tooltip), "image_Icon", icon);
            // Both the tooltip text and its icon stop taking raycasts.
            shown.text_Tooltip.raycastTarget = icon.raycastTarget = false;
            // The handler's object is a 10×10 rect at (960, 360).
            Place(Add<TooltipHandler>("TooltipHandler", canvas, "prefab_Tooltip", shown).gameObject, 960, 360, 10, 10);

            // FindObjectOfType without the inactive flag sees only active handlers, so an inactive
            // NarrationHandler does not stop a second one from being built.
            if (Object.FindObjectOfType<NarrationHandler>() == null) Common.Narration(canvas);

            // vaultItemArea becomes the single element of the params array.
            HintButtons(canvas, Object.FindObjectOfType<CharacterEvent>(), Object.FindObjectOfType<MapEvent>(), vaultItemArea);

            GameObject arrows = Obj("ArrowKeysAnimation", canvas);
            GameObject notification = Obj("DrawerNotification", canvas);
            // drawers collects every DrawerToggleHandler in the scene, inactive ones included. The
            // archive toggle is among them only if the explore setup has already run.
            Add<ShopNavigationTooltipHandler>("ShopNavigationTooltipHandler", canvas, "arrowKeysAnimation", arrows,
                "tooltipEvent", GameData.Get<ShowTooltipEvent>("Tooltip_Navigation"), "trigger_UsedNavigation", GameData.Get<NamedTrigger>("Trigger_UsedNavigation"),
                "tooltip_Drawers", GameData.Get<ShowTooltipEvent>("Tooltip_Drawers"), "anims_DrawerNotifications", new[] { notification },
                "drawers", Object.FindObjectsOfType<DrawerToggleHandler>(true), "anims", Common.Group(arrows, Common.Fade(arrows, 0f, 1f, 0.3f)));
        }

        /// <summary>The hint button (the hint for what the visit or map event asks, or the vault's while it holds that) and beside it the repeat-hint button.</summary>
        public static void HintButtons(GameObject canvas, CharacterEvent characterEvent, MapEvent mapEvent, params VaultItemArea[] vaultItemAreas)
        {
            // The repeat button is made first because HintButton takes its RepeatHintButton.
            GameObject repeat = Button("RepeatHintButton", canvas, "?");
            // The repeat button is 60×60 at (1860, 1020). The hint button sits at (1780, 1020)
            // beside it.
            Place(repeat, 1860, 1020, 60, 60);
            RepeatHintButton repeatHint = Add<RepeatHintButton>(repeat);
            Add<CursorChangeOnMouseOver>(repeat, "cursorType", CursorType.ButtonHand, "tooltip", GameData.Get<TooltipData>("Tooltip_RepeatHint"));

            GameObject hint = Button("HintButton", canvas, L("Hints/hint"));
            Place(hint, 1780, 1020, 80, 60);
            // The reset action comes from GameData. OnResetHintButton is loaded through Asset.
            Add<HintButton>(hint, "characterEvent", characterEvent, "mapEvent", mapEvent, "vaultItemAreas", vaultItemAreas, "repeatHintButton", repeatHint,
                "resetHintActionEvent", GameData.Get<GameEvent>("ResetHintAction"), "OnResetHintButtonEvent", Asset<GameEvent>("OnResetHintButton"));
            Add<CursorChangeOnMouseOver>(hint, "cursorType", CursorType.ButtonHand);
        }

        /// <summary>A hover target that lists its hints in the gameplay tooltip bar; hidden while exploring or at the desk.</summary>
        public static TooltipHoverOver HoverHint(GameObject go, string tooltip)
        {
            // Each hover target gets a group with one tooltip. It is disabled in Mode.Explore and
            // in CameraMode.Desk.
            return Add<TooltipHoverOver>(go, "tooltipGroup", new TooltipGroup(new List<ShowTooltipEvent> { GameData.Get<ShowTooltipEvent>(tooltip) }),
                "disabledDuringModes", new List<Mode> { Mode.Explore }, "disabledDuringCameraModes", new List<CameraMode> { CameraMode.Desk });
        }

        public static void Place(GameObject go, float x, float y, float width, float height)
        {
            // The cast needs a RectTransform; a plain Transform throws InvalidCastException. The
            // position is set in world space, not relative to the parent.
            RectTransform rt = (RectTransform)go.transform;
            rt.position = new Vector3(x, y, 0f);
            rt.sizeDelta = new Vector2(width, height);
        }

        public static Sprite Sprite(string name)
        {
            // The sprite is a blank 1×1 texture with its pivot at Vector2.zero, so the name is the
            // only thing that tells these sprites apart.
            Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), Vector2.zero);
            sprite.name = name;
            return sprite;
        }
    }
}

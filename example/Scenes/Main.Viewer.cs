/*
 * Builds the magic viewer 500 units left of the desk area's centre. It adds a plant slot, a mini
 * slot with a highlight, a camera of its own and a skeleton, and returns the MagicViewer that
 * holds them all.
 */
using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The magic viewer on the desk: its plant slot, its own camera with the reveal effect, and its animation.</summary>
    public static class MainViewer
    {
        public static MagicViewer Build(GameObject deskArea)
        {
            GameObject go = Obj("MagicViewer", deskArea);
            go.transform.localPosition = new Vector3(-500, 0, 0);
            GameObject camGO = Obj("ViewerCamera", go);
            Camera cam = Add<Camera>(camGO);
            PlantSlot slot = Older.Slot("ViewerSlot", go, 0, 0);
            PlantSlotMini mini = Add<PlantSlotMini>("ViewerSlotMini", go, "plantSlot", slot, "highlight", Obj("Highlight", go));
            // The inactive mask sees only the Default layer, while the active one sees Default
            // plus HiddenTexts. For example, with Default at layer 0 and HiddenTexts at layer 8,
            // the masks are 1 and 257.
            return Add<MagicViewer>(go, "onPlantIdentified", GameData.Get<GameEvent>("OnPlantIdentified"), "plantRequired", GameData.Get<PlantData>("Plant_Wolfsbane"),
                "plantSlot", slot, "plantSlotMini", mini, "cam", cam, "camCullingMask_Inactive", Layer("Default"), "camCullingMask_Active", (LayerMask)(Layer("Default") | Layer("HiddenTexts")),
                "magnifyingGlassLayer", Layer("MagnifyingGlass"), "cameraEffect", Add<CardAnimEffect>(camGO, "material", Older.Material("Reveal")),
                "skeletongGraphic", Older.Skeleton(Obj("ViewerAnimation", go), new Spine.Animation("activate", 1.5f), new Spine.Animation("activated_idle", 1f), new Spine.Animation("wrong_plant", 0.8f)),
                "activatedIdleAnim", "activated_idle", "activateAnim", "activate", "wrongPlantAnim", "wrong_plant", "resetHintActionEvent", GameData.Get<GameEvent>("ResetHintAction"));
        }

        static LayerMask Layer(string name)
        {
            // Turns a layer index into a one-bit mask, so index 3 gives 8. An unknown name makes
            // NameToLayer return -1, and C# keeps only the low five bits of a shift count, so the
            // result is bit 31.
            return 1 << LayerMask.NameToLayer(name);
        }
    }
}

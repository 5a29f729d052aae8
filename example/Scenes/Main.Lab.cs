/*
 * Builds the lab object 500 units right of the canvas centre, with three plant slots, a brew
 * button and a skeleton for its outcome animations. The toggle button that opens it is placed on
 * the root, and the Lab is returned to the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The lab: three plant slots, the brew button and its animation, and the desk button that opens it.</summary>
    public static class MainLab
    {
        public static Lab Build(GameObject root, RewardCollector rewards, WrongPlantHandler wrong, CharacterEvent characterEvent)
        {
            GameObject go = Obj("Lab", root);
            go.transform.localPosition = new Vector3(500, 0, 0);
            GameObject buttons = Obj("LabButtons", go);
            Button brew = Older.Button("Button_CreateElixir", buttons, "Brew");
            SimpleEntryAnimFade buttonsFade = Older.Fade(buttons);
            Button labButton = Older.Button("Button_Lab", root, "Lab");
            // One fade serves as both the entry and the exit animation of the button group. The
            // success and failure animations each key a trigger event: success at 1.2 of its 2
            // seconds, failure at 0.8 of its 1.5 seconds. The slots sit at x = -150, 0 and 150 and
            // take no elixirs.
            Lab lab = Add<Lab>(go, "onPlantIdentified", GameData.Get<GameEvent>("OnPlantIdentified"), "onBrewedElixirEvent", GameData.Get<GameEvent>("OnBrewedElixir"),
                "resetHintActionEvent", GameData.Get<GameEvent>("ResetHintAction"), "dreadPositionMarker", Obj("DreadMarker", go).transform,
                "labAnimation", Older.Skeleton(Obj("LabAnimation", go), new Spine.Animation("idle", 1f), new Spine.Animation("success", 2f).AddEvent("trigger", 1.2f),
                    new Spine.Animation("failure", 1.5f).AddEvent("trigger", 0.8f)),
                "labButton", labButton.gameObject, "anim_Idle", "idle", "anim_Success", "success", "anim_Failure", "failure", "wrongPlantHandler", wrong,
                "rewardCollector", rewards, "allPlantData", GameData.Get<AllPlantData>("AllPlants"), "btn_CreateElixir", brew, "buttonContainer", buttons,
                "animations", new EntryAnimBase[] { buttonsFade }, "exitAnimations", new EntryAnimBase[] { buttonsFade },
                "plantSlots", new[] { Older.Slot("LabSlot_1", go, -150, 0), Older.Slot("LabSlot_2", go, 0, 0), Older.Slot("LabSlot_3", go, 150, 0) });
            // LabToggle goes on the lab button rather than on the lab, and its tutorial object is
            // a child of that button.
            Add<LabToggle>(labButton.gameObject, "lab", lab, "characterEvent", characterEvent, "labTutorial", Obj("LabTutorial", labButton.gameObject));
            return lab;
        }
    }
}

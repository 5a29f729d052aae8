/*
 * Builds the shop cat under the canvas. One skeleton asset, which gains a Face bone first, drives
 * two Cat objects: the counter cat at (1350, 560) and the shelves cat at (400, 860). Both cats
 * share one CatController, which also gets a cursor prefab. A full-screen image is then made to
 * let clicks pass through, and it is handed to CatHandler along with the cat root, the counter cat
 * and the two kidnap triggers.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;
using static Example.Scenes.Scene_Main_Hints;

namespace Example.Scenes
{
    /// <summary>The shop cat: one on the counter and one on the shelves (CatController picks the counter one), its touch areas, and CatHandler hiding it while kidnapped.</summary>
    public static class Scene_Main_Cat
    {
        public static void Build(GameObject canvas)
        {
            GameObject root = Obj("Cat", canvas);
            SkeletonDataAsset skeleton = Asset<SkeletonDataAsset>("CatSkeleton");
            // The Face bone goes into the asset's skeleton data before either SkeletonGraphic is
            // built on it, so both cats get it. The faceBone field of each Cat names this bone.
            skeleton.GetSkeletonData(false).Bones.Add(new BoneData("Face", null, 0f, 0.3f));
            CatController controller = Add<CatController>(root);
            Cat counter = Cat("Cat_Counter", root, skeleton, 1350, 560, controller);
            Cat shelves = Cat("Cat_Shelves", root, skeleton, 400, 860, controller);
            // This call comes after both Cat calls because it needs the two finished cats. The
            // controller itself had to exist earlier, since each cat's sleeping area is wired to
            // it.
            Set(controller, "cat_Counter", counter, "cat_Shelves", shelves, "cursorPrefab", Prefab("CatCursor"));
            HoverHint(root, "Tooltip_Cat");

            GameObject flash = Obj("FullScreenFlash", canvas);
            Place(flash, 960, 540, 1920, 1080);
            // With raycastTarget off, the flash can cover the whole 1920×1080 canvas without
            // taking pointer events from what lies under it.
            Add<Image>(flash).raycastTarget = false;
            Add<CatHandler>("CatHandler", canvas, "catObj", root, "cat", counter, "trigger_CatKidnapped", GameData.Get<NamedTrigger>("Trigger_CatKidnapped"),
                "trigger_CatReturned", GameData.Get<NamedTrigger>("Trigger_CatReturned"), "screenFlasher", Add<FullScreenFlash>(flash));
        }

        static Cat Cat(string name, GameObject root, SkeletonDataAsset data, float x, float y, CatController controller)
        {
            GameObject go = Obj(name, root);
            // The touch areas, the swat area and the walk points all use the cat's own x and y, so
            // they are centred on or measured from it.
            Place(go, x, y, 200, 120);
            SkeletonGraphic skeleton = Add<SkeletonGraphic>("Skeleton", go, "skeletonDataAsset", data);
            skeleton.raycastTarget = false;
            GameObject sitting = Button("TouchArea_Sitting", go, "");
            GameObject sleeping = Button("TouchArea_Sleeping", go, "");
            Place(sitting, x, y, 160, 60);
            Place(sleeping, x, y, 160, 60);
            // Only the sleeping area calls the controller. The sitting area gets a CatClickHandler
            // instead, once the Cat exists.
            sleeping.GetComponent<Button>().onClick.AddListener(controller.OnClick);
            GameObject swat = Obj("SwatArea", go);
            Place(swat, x, y, 320, 220);
            GameObject left = Obj("Pos_Left", go), right = Obj("Pos_Right", go);
            // The walk points sit 500 either side of the cat. For the counter cat that gives x =
            // 850 and x = 1850.
            Place(left, x - 500, y, 10, 10);
            Place(right, x + 500, y, 10, 10);
            // catPositions holds only this cat's own transform. Each startled list and each tail
            // list holds one animation name.
            Cat cat = Add<Cat>(go, "touchArea_Sitting", sitting, "touchArea_Sleeping", sleeping, "swatAreaBounds", swat.transform, "skeleton", skeleton, "faceBone", "Face",
                "pos_Left", left.transform, "pos_Right", right.transform, "catPositions", new[] { go.transform },
                "anim_Sitting", "sit", "anim_SittingPurr", "sit_purr", "anim_SittingSwat", "sit_swat", "anims_SittingStartled", new[] { "sit_startled" }, "anim_PawLick", "paw_lick",
                "anim_Sleeping", "sleep", "anim_SleepingPurr", "sleep_purr", "anims_SleepingStartled", new[] { "sleep_startled" }, "anim_Walk", "walk",
                "anims_Tail_Sitting", new[] { "tail_sit" }, "anims_Tail_Sleeping", new[] { "tail_sleep" },
                "pose_LookLeft", "look_left", "pose_LookRight", "look_right", "pose_LookStraight", "look_straight", "pose_LookUp", "look_up", "pose_LookDown", "look_down",
                "pose_Standing", "stand", "purrAnim", new CatPurrAnim { anim_LiftHeadPurr = "lift_head_purr", anim_LiftHeadPurr_Eyes = "lift_head_purr_eyes" });
            // This must follow Add<Cat>, because the handler takes the finished cat.
            Add<CatClickHandler>(sitting, "cat", cat);
            return cat;
        }
    }
}

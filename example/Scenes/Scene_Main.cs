/*
 * Assembles the shop scene from nothing: a pixel-scaled orthographic camera, the Shop canvas with
 * its storage areas, the shared item visual and wrapper, the first placed items and the
 * starting-data setter. It then calls the other Scene_Main builders in a fixed order. The wrapper
 * and giver made here are passed on to later builders, and Visits.Build searches the scene for
 * objects that earlier builders may have added.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The shop: the desk, counter, a shelf and the archive drawer, the items placed on them, and StartingDataSetter restoring the save.</summary>
    public static class Scene_Main
    {
        public static void Build()
        {
            GameObject cam = Obj("Main Camera");
            cam.tag = "MainCamera";
            Camera camera = Add<Camera>(cam);
            camera.orthographic = true;
            // Half the screen height as orthographic size, with the camera at the screen centre,
            // makes one world unit one pixel: on a 1920 by 1080 screen the size is 540, the camera
            // sits at (960, 540, -10) and sees x 0 to 1920, y 0 to 1080, the space the positions
            // below use.
            camera.orthographicSize = Screen.height / 2f;
            cam.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, -10f);

            GameObject canvas = Common.Canvas("Shop");
            FlatSurface desk = Location<FlatSurface>("Desk", canvas, 960, 150, 1600, 300);
            Counter counter = Location<Counter>("Counter", canvas, 960, 420, 1200, 200);
            Shelf shelf = Location<Shelf>("Shelf_1", canvas, 960, 700, 1200, 200);
            Drawer archive = Location<Drawer>("Drawer_Archive", canvas, 1700, 420, 300, 200);
            DragContainer drag = Add<DragContainer>("DragContainer", canvas);

            GameObject visual = ItemVisual(Prefab("ItemVisual"));
            // Items without their own prefab get the shared visual; this must come before
            // PlaceItem, which instantiates data.prefab.
            foreach (ItemData data in GameData.All<ItemData>())
                if (data.prefab == null) data.prefab = visual;
            Item wrapper = ItemWrapper(Prefab("ItemWrapper"));
            // These three are built as fresh wrappers by the private PlaceItem, not instanced from
            // the wrapper prefab as Visits' PlaceItem does.
            PlaceItem(shelf, "Mandrake");
            PlaceItem(shelf, "Foxglove");
            PlaceItem(counter, "DeskBell");

            ItemGiver giver = Add<ItemGiver>("ItemGiver", canvas, "dragContainer", drag, "centralCounterShelf", counter, "itemWrapperPrefab", wrapper);
            // The welcome letter unlocks onto the desk on day 1, and the archive drawer is the
            // only archive handed to the setter.
            ItemUnlockOnDay letter = new ItemUnlockOnDay { itemData = GameData.Get<ItemData>("Letter_Welcome"), location = desk, day = 1 };
            Add<StartingDataSetter>("StartingDataSetter", canvas, "allItems", GameData.Get<AllItems>("AllItems"), "startingData", GameData.Get<StartingData>("StartingData"),
                "itemsToUnlock", new[] { letter }, "itemGiver", giver, "deskArea", desk, "archives", new List<Drawer> { archive });
            Scene_Main_Shop.Build(cam, canvas, wrapper, counter, shelf, desk);
            Common.Transition(canvas);
            Scene_Main_Settings.Build(canvas);
            // Visits takes the giver built above and adds its blur, overlay parent and discovered
            // overlay.
            Scene_Main_Visits.Build(canvas, desk, counter, drag, wrapper, giver);
            Scene_Main_Days.Build(canvas);
            Scene_Main_Puzzles.Build(canvas, wrapper, desk);
            // The validator is built last and looks up its data assets, including Mandrake, by
            // name.
            Scene_Main_Validator.Build(canvas);
        }

        static T Location<T>(string id, GameObject parent, float x, float y, float width, float height) where T : StorageArea
        {
            GameObject go = Obj(id, parent);
            RectTransform rt = (RectTransform)go.transform;
            rt.position = new Vector3(x, y, 0f);
            rt.sizeDelta = new Vector2(width, height);
            Add<Image>(go);
            return Add<T>(go, "uniqueID", Add<UniqueID>(go, "id", id));
        }

        /// <summary>An item visual: its default look, the one ItemVisualsUpdater shows outside special storage.</summary>
        static GameObject ItemVisual(GameObject go)
        {
            GameObject look = Obj("Default", go);
            Add<Image>(look);
            Add<ItemVisualsUpdater>(go, "defaultObject", look);
            return go;
        }

        /// <summary>An item wrapper: Item with its mover, dragger, inspector, click and hover detectors.</summary>
        static Item ItemWrapper(GameObject go)
        {
            Add<Image>(go);
            Item item = Add<Item>(go);
            ItemDragger dragger = Add<ItemDragger>(go, "onBeginDraggingItem", GameData.Get<GameEvent>("OnBeginDraggingItem"), "onStopDraggingItem", GameData.Get<GameEvent>("OnStopDraggingItem"));
            ItemInspector inspector = Add<ItemInspector>(go, "currentlyInspectedItem", GameData.Get<RuntimeItemReference>("CurrentlyInspectedItem"),
                "item", item, "itemDragger", dragger, "mouseInteractionHandler", Add<MouseInteractionHandler>(go));
            return Add<Item>(go, "footprint", Obj("Footprint", go).transform, "itemMover", Add<ItemMover>(go), "itemDragger", dragger, "itemInspector", inspector,
                "itemClickDetector", Add<ItemClickDetector>(go), "itemHoverOver", Add<ItemHoverOver>(go, "item", item));
        }

        /// <summary>An item placed in the scene on a location, as the scene file holds it.</summary>
        static void PlaceItem(StorageArea location, string itemName)
        {
            ItemData data = GameData.Get<ItemData>(itemName);
            // The wrapper is built on a new child of the location named ItemWrapper_ plus the item
            // name.
            Item item = ItemWrapper(Obj("ItemWrapper_" + itemName, location.gameObject));
            Set(item, "_itemData", data, "itemObj", Object.Instantiate(data.prefab, item.transform));
        }
    }
}

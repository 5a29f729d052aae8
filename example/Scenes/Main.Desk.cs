/*
 * Builds the older desk under a root: a Desk with a main and a side item area and a close-up
 * inspect view, a pickup button that hands over the mill letter, and plant shelving whose plant
 * prefab lives under the inactive prefab root. Build returns the desk and passes the shelving back
 * through its out parameter. Book must run after Build, since it places the plant book in the
 * desk's first item area. DeskItemPrefab builds the desk item prefabs, and the letter uses it
 * here.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The older desk: its item areas, the close-up view, a letter to pick up, the plant book, and the plant shelves.</summary>
    public static class MainDesk
    {
        public static Desk Build(GameObject root, Camera camera3D, PlayerInput input, EventTimer exploreTimer, RectTransform drag, out PlantShelving shelving)
        {
            GameObject go = Obj("Desk", root);
            RectTransform main = Older.Area("DeskArea_Main", go, 0, -200, 1600, 600);
            RectTransform side = Older.Area("DeskArea_Side", go, -860, 0, 200, 1000);
            // The main area must come first in itemAreas, because Book reads itemAreas[0].
            Desk desk = Add<Desk>(go, "exploreTimer", exploreTimer, "itemAreas", new[] { main, side }, "itemInspect", Inspect(root, camera3D, input),
                "allItems", GameData.Get<AllItems>("OlderDeskItems"));

            ItemData letter = GameData.Get<ItemData>("Letter_Mill");
            // A prefab is built only when the data gives none, so a prefab that is already set is
            // kept.
            if (letter.itemPrefab == null) letter.itemPrefab = DeskItemPrefab("DeskItem_Letter", DeskItemType.Letter);
            GameObject pickup = Older.Button("ItemGet_Letter_Mill", main.gameObject, "").gameObject;
            // A local position, so it sits 300 units right of the main area's origin.
            pickup.transform.localPosition = new Vector3(300, 0, 0);
            Add<ItemGetButton>(pickup, "item", letter, "desk", desk);

            GameObject shelves = Obj("PlantShelving", root);
            GameObject plant = Prefab("Plant");
            Add<Image>(plant);
            // The Plant component on the prefab object is what the shelving receives as
            // prefab_Plant.
            Plant prefab = Add<Plant>(plant, "label", Older.Label("Label", plant), "canvasGroup", Add<CanvasGroup>(plant));
            shelving = Add<PlantShelving>(shelves, "allPlants", GameData.Get<AllPlantData>("AllPlants"), "startingData", GameData.Get<StartingData>("OlderStartingData"), "prefab_Plant", prefab, "dragContainer", drag,
                "shelves", new[] { Older.Area("Shelf_1", shelves, 0, 420, 1400, 140), Older.Area("Shelf_2", shelves, 0, 270, 1400, 140) });
            return desk;
        }

        /// <summary>The close-up view of paper items, with its back button.</summary>
        static ItemInspect Inspect(GameObject root, Camera camera3D, PlayerInput input)
        {
            GameObject go = Obj("ItemInspect", root);
            Button back = Older.Button("Button_InspectBack", go, "Back");
            // backButtonAnim and btn_Back are nested objects that Add filled with defaults, and
            // Set writes their standalone fields in place.
            ItemInspect inspect = Add<ItemInspect>(go, "camera_3D", camera3D, "anim", Older.Fade(go), "playerInput", input);
            Set(inspect.backButtonAnim, "anim_Standalone", Older.Fade(back.gameObject));
            Set(inspect.btn_Back, "button_Standalone", back);
            return inspect;
        }

        /// <summary>The plant book on the main desk, its book model with two pages, and the camera that renders plant pages from two templates.</summary>
        public static PlantBook Book(GameObject root, Desk desk, out PageTextureCreator pages)
        {
            GameObject creator = Obj("PageTextureCreator", root);
            // Both page templates are built inactive and sized 256 by 384, the same size as the
            // emptyPage texture below.
            pages = Add<PageTextureCreator>(creator, "cam", Add<Camera>("PageCamera", creator),
                "pageTemplate_Left", Page("PageTemplate_Left", creator), "pageTemplate_Right", Page("PageTemplate_Right", creator));

            GameObject go = Obj("PlantBook", desk.itemAreas[0].gameObject);
            // Placed at -250, -150 in the first item area, left of and below its origin and apart
            // from the letter pickup at 300, 0.
            go.transform.localPosition = new Vector3(-250, -150, 0);
            Add<DeskItem>(go, "itemType", DeskItemType.PlantBook, "itemData", GameData.Get<ItemData>("PlantBook"), "image_Item", Add<Image>(go));
            GameObject model = Obj("BookModel", go);
            GameObject pagesGO = Obj("BookPages", model);
            // The Animator sits on the pages object, not on the model that holds BookAnim.
            BookAnim anim = Add<BookAnim>(model, "anim", Add<Animator>(pagesGO), "page1", MainMap.Renderer("Page1", pagesGO), "page2", MainMap.Renderer("Page2", pagesGO));
            return Add<PlantBook>(go, "bookAnim", anim, "pageTextureCreator", pages, "allPlants", GameData.Get<AllPlantData>("AllPlants"),
                "newPageIndicator", Obj("NewPageIndicator", go), "emptyPage", new Texture2D(256, 384) { name = "EmptyPage" });
        }

        static PlantBookPage Page(string name, GameObject parent)
        {
            GameObject go = Obj(name, parent, false);
            ((RectTransform)go.transform).sizeDelta = new Vector2(256, 384);
            return Add<PlantBookPage>(go, "text_PlantName", Text("Text_PlantName", go), "sketchContainer", Obj("Sketch", go).transform);
        }

        public static GameObject DeskItemPrefab(string name, DeskItemType type)
        {
            GameObject go = Prefab(name);
            // The tick starts hidden.
            GameObject tick = Obj("Tick", go, false);
            // Returns the prefab object rather than the DeskItem, so it can be stored in an item's
            // itemPrefab.
            return Add<DeskItem>(go, "itemType", type, "image_Item", Add<Image>(go), "image_Tick", Add<Image>(tick)).gameObject;
        }
    }
}

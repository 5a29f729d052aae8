using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>
    /// The story-data viewer ("StoryViewer"), a tool scene of the older data: every day with its prologue and visits, the plants and
    /// pages each visit needs or gives and where they come from, the map events items lead to, the starting plants, pages and items.
    /// The story-data checker (DataValidator) is the shop's (Scene_Main_Validator): it takes the starting items from its scene.
    /// </summary>
    public static class StoryViewer
    {
        public static void Build()
        {
            GameObject root = Common.Canvas("StoryViewer");
            root.SetActive(false);
            Older.Phrases(root);
            Older.PlantModels();
            AllCharacterVisits visits = GameData.Get<AllCharacterVisits>("OlderVisits");
            AllMapEntries mapEntries = GameData.Get<AllMapEntries>("AllMapEntries");
            StartingData starting = GameData.Get<StartingData>("OlderStartingData");

            GameObject label = Label();
            GameObject arrow = Prefab("Arrow");
            Add<Image>(arrow);
            GameObject plant = Plant(starting, visits, mapEntries, label);
            GameObject page = Prefab("Page");
            Add<MyEditor_Page>(page, "image_Page", Add<Image>(page), "text_PlantName", Add<Text>("Text_PlantName", page));
            GameObject deskItem = Prefab("DeskItem");
            Add<MyEditor_DeskItem>(deskItem, "text_ItemName", Add<Text>("Text_ItemName", deskItem));
            GameObject rewards = Prefab("Rewards");
            Add<MyEditor_Rewards>(rewards, "plantPrefab", plant, "pagePrefab", page, "deskItemPrefab", deskItem);
            GameObject mapEvent = Prefab("MapEvent");
            Add<MyEditor_MapEvent>(mapEvent, "text_Title", Add<Text>("Text_Title", mapEvent), "text_Event", Add<Text>("Text_Event", mapEvent), "image_Sketch", Add<Image>("Image_Sketch", mapEvent),
                "plantRequiredPrefab", plant, "rewardsPrefab", rewards, "arrowPrefab", arrow, "labelPrefab", label);
            GameObject prologue = Prefab("Prologue");
            Add<MyEditor_Prologue>(prologue, "allVisits", visits, "text_Body", Add<Text>("Text_Body", prologue));
            GameObject visit = Prefab("Visit");
            GameObject character = Obj("Character", visit);
            Add<MyEditor_Visit>(visit, "text_VisitNumber", Add<Text>("Text_VisitNumber", visit), "character", Add<MyEditor_Character>(character, "text_Name", Add<Text>("Text_Name", character)),
                "text_Dialogue", Add<Text>("Text_Dialogue", visit), "plantRequiredPrefab", plant, "rewardsPrefab", rewards, "arrowPrefab", arrow, "labelPrefab", label);

            Add<MyEditor>("MyEditor", root, "allVisits", visits, "allMapEntries", mapEntries, "container", Obj("Days", root).transform, "labelPrefab", label,
                "prologuePrefab", prologue, "visitPrefab", visit, "mapEventPrefab", mapEvent);
            Add<MyEditor_StartingPlants>("StartingPlants", root, "plantPrefab", plant, "startingData", starting);
            Add<MyEditor_StartingPages>("StartingPages", root, "pagePrefab", page, "startingData", starting);
            Add<MyEditor_StartingItems>("StartingItems", root, "deskItemPrefab", deskItem, "startingData", starting);
            root.SetActive(true);
        }

        /// <summary>A line of text; with a button, a plant's name in the plant selector.</summary>
        static GameObject Label(string name = "Label", bool button = false)
        {
            GameObject go = Prefab(name);
            if (button) Add<Button>(go);
            Add<MyEditor_Label>(go, "text", Add<Text>(go));
            return go;
        }

        /// <summary>A plant panel: its name button (opening the plant selector), its small model and where the plant and its page are received.</summary>
        static GameObject Plant(StartingData starting, AllCharacterVisits visits, AllMapEntries mapEntries, GameObject label)
        {
            GameObject selector = Prefab("PlantSelector");
            Add<MyEditor_PlantSelector>(selector, "container", Obj("Plants", selector).transform, "plantButtonPrefab", Label("PlantButton", true), "allPlantData", GameData.Get<AllPlantData>("AllPlants"));
            GameObject go = Prefab("Plant");
            GameObject name = Obj("Button_PlantName", go);
            return Add<MyEditor_Plant>(go, "startingData", starting, "allVisits", visits, "allMapEntries", mapEntries, "container", Obj("Model", go).transform,
                "button_PlantName", Add<Button>(name), "text_PlantName", Add<Text>(name), "label_PlantReceived", Instance(label, go, "Label_PlantReceived"),
                "label_PageReceived", Instance(label, go, "Label_PageReceived"), "plantSelectorPrefab", selector).gameObject;
        }

        static MyEditor_Label Instance(GameObject prefab, GameObject parent, string name)
        {
            GameObject go = Object.Instantiate(prefab, parent.transform);
            go.name = name;
            return go.GetComponent<MyEditor_Label>();
        }
    }
}

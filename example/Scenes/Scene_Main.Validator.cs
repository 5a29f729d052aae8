using UnityEngine;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The story-data checker of the shop scene (DataValidator), run from its inspector buttons: it replays the days against the items placed here.</summary>
    public static class Scene_Main_Validator
    {
        public static void Build(GameObject canvas)
        {
            Add<DataValidator>("DataValidator", canvas, "allItems", GameData.Get<AllItems>("AllItems"), "allVisits", GameData.Get<DaysData>("DaysData"),
                "allLocations", GameData.All<MapLocationData>(), "startingData", GameData.Get<StartingData>("StartingData"), "itemToSearchFor", GameData.Get<ItemData>("Mandrake"));
        }
    }
}

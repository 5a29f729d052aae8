/*
 * Builds the load game module: a Continue row and one row per save slot, each with a clear button
 * that opens the shared confirmation module in the shared overlay. The day chooser is built first
 * because every slot row and the Continue row are handed that instance. The chooser's own rows get
 * null for it, so they have no further chooser to open.
 */
using UnityEngine;
using UnityEngine.UI;
using static Example.SceneKit;

namespace Example.Scenes
{
    /// <summary>The load game module (continue row, a row per save slot with its clear button) and the day chooser it opens.</summary>
    public static class Titles_LoadGame
    {
        /// <summary>
        /// Sizes both arrays and the 1-based row names, so 3 gives Entry_Slot1 to Entry_Slot3 and
        /// Button_ClearSave1 to Button_ClearSave3.
        /// </summary>
        const int Slots = 3;

        public static LoadGameMenuModule Module(MenuOverlayContainer overlay, AreYouSure areYouSure)
        {
            LoadGameChooseDayMenuModule chooseDay = ChooseDay(overlay);
            GameObject go = Prefab("LoadGameModule");
            LoadGameEntry[] entries = new LoadGameEntry[Slots];
            ClearSaveButton[] clears = new ClearSaveButton[Slots];
            for (int i = 0; i < Slots; i++)
            {
                entries[i] = Entry(Obj("Entry_Slot" + (i + 1), go), overlay, chooseDay);
                // The clear button is made as a child of the slot row, so each row carries its own
                // button.
                clears[i] = Add<ClearSaveButton>(Button("Button_ClearSave" + (i + 1), entries[i].gameObject, "X"), "areYouSureTitle", "UI/deleteSave",
                    "prefab_MenuOverlay", overlay, "prefab_AreYouSure", areYouSure);
                // Set after the clear button exists, because the row was built before it; the row
                // and the module's clearSaveButtons then refer to the same button.
                Set(entries[i], "button_ClearSave", clears[i]);
            }
            return Titles_Menus.Module<LoadGameMenuModule>(go, true, "loadGame_Continue", Entry(Obj("Entry_Continue", go), overlay, chooseDay),
                "loadGameEntries", entries, "clearSaveButtons", clears);
        }

        static LoadGameChooseDayMenuModule ChooseDay(MenuOverlayContainer overlay)
        {
            GameObject row = Prefab("Entry_Day");
            GameObject highlight = Obj("Highlight", row);
            Add<SelectHandler>(row, "flourishPosition", row.transform, "highlight", highlight, "highlightAnim", Common.Fade(highlight, 0f, 1f, 0.2f), "selectOnMouseOver", true);
            // Null here means the day rows have no chooser of their own.
            LoadGameEntry day = Entry(row, overlay, null);

            GameObject go = Prefab("LoadGameChooseDayModule");
            return Titles_Menus.Module<LoadGameChooseDayMenuModule>(go, true, "flourishHandler", Add<FlourishHandler>(go, "flourishes", Obj("Flourish", go)),
                "loadGame_Continue", Entry(Obj("Entry_Continue", go), overlay, null), "prefab_LoadGame", day, "loadGameContainer", Obj("Days", go).transform);
        }

        /// <summary>A load row: a button with its number, day and time stamp texts.</summary>
        static LoadGameEntry Entry(GameObject go, MenuOverlayContainer overlay, LoadGameChooseDayMenuModule chooseDay)
        {
            Add<Image>(go);
            Add<Button>(go);
            // Every row gets the same localization keys and day-of-week data; only its texts and
            // the chooser passed in differ.
            return Add<LoadGameEntry>(go, "newGame", "UI/newGame", "dayOfTheWeekData", GameData.Get<DayOfTheWeek>("DayOfTheWeek"),
                "prefab_MenuOverlay", overlay, "prefab_LoadGameChooseDay", chooseDay, "saveSlotTitle", "UI/saveSlot", "file", "UI/file", "files", "UI/files",
                "text_EntryNumber", Text("Text_Number", go), "text_Day", Text("Text_Day", go), "text_TimeStamp", Text("Text_TimeStamp", go));
        }
    }
}

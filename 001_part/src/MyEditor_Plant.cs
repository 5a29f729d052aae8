/*
 * Shows one plant in the editor with its small animation. When it is given a day and a visit, two
 * labels also say where the player first gets that plant and its book page. The search walks the
 * story data in a fixed order: starting plants or pages, starting items, then for each day the
 * clue from the end of the day before and each visit's options. Along the way it follows desk
 * items and envelopes recursively through their linked map entries. The first match wins, and it
 * is marked as a warning when it lies after the given day and visit. A button toggles a
 * MyEditor_PlantSelector child, and choosing a plant there calls UpdatePlant to rebuild this
 * display.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Result of a received-at lookup. str is the label text, and found set to false marks it as a
/// warning that is shown in red. The single-argument constructor is for successful finds.
/// </summary>
public class ReceivedAtInfo
{
    public bool found;
    public string str;

    public ReceivedAtInfo(string str)
    {
        this.found = true;
        this.str = str;
    }
    public ReceivedAtInfo(bool found, string str)
    {
        this.found = found;
        this.str = str;
    }
}
public class MyEditor_Plant : MonoBehaviour
{
    public StartingData startingData;
    public AllCharacterVisits allVisits;
    public AllMapEntries allMapEntries;

    public RectTransform container;
    public Text text_PlantName;
    public MyEditor_Label label_PlantReceived;
    public MyEditor_Label label_PageReceived;
    public GameObject plantSelectorPrefab;
    public Button button_PlantName;
    private GameObject plantSelectorObj;

    private GameObject smallAnim;
    /// <summary>
    /// Displayed height of the current small animation: its rect height times the container's
    /// vertical local scale. For example, a height of 200 at scale 0.5 gives 100. It is only valid
    /// after SetPlantInfo has created smallAnim.
    /// </summary>
    private float height
    {
        get
        {
            return smallAnim.GetComponent<RectTransform>().rect.height * ((1.0f * container.GetComponent<RectTransform>().localScale.y));
        }
    }

    /// <summary>
    /// These stay at -1 until the three-argument SetPlant runs. Plants set with the one-argument
    /// overload keep -1 and hide the received-at labels.
    /// </summary>
    private int dayIndexPlantReceivedAt = -1;
    private int visitIndexPlantReceivedAt = -1;



    /// <summary>
    /// The listener is added on enable and removed on disable, so enabling the object again never
    /// registers the handler twice.
    /// </summary>
    private void OnEnable()
    {
        button_PlantName.onClick.AddListener(OnClickPlantButton);
    }
    private void OnDisable()
    {
        button_PlantName.onClick.RemoveListener(OnClickPlantButton);
    }
    /// <summary>
    /// Toggles the plant selector. The first click creates it directly after the name button in the
    /// sibling order, and the second click destroys it.
    /// </summary>
    private void OnClickPlantButton()
    {
        if (plantSelectorObj == null)
        {
            plantSelectorObj = Instantiate(plantSelectorPrefab, this.transform);
            plantSelectorObj.transform.SetSiblingIndex(button_PlantName.transform.GetSiblingIndex() + 1);
            plantSelectorObj.GetComponent<MyEditor_PlantSelector>().SetPlant(this);
        }
        else
        {
            Destroy(plantSelectorObj);
            plantSelectorObj = null;
        }
    }

    /// <summary>
    /// Used where no point in time applies, such as starting plants and reward plants, so the
    /// received-at labels are hidden. If the selector later calls UpdatePlant, the label texts are
    /// worked out against the -1 indices but the labels stay hidden.
    /// </summary>
    public void SetPlant(PlantData plantData)
    {
        this.SetPlantInfo(plantData);
        label_PlantReceived.gameObject.SetActive(false);
        label_PageReceived.gameObject.SetActive(false);
    }


    private void SetPlantInfo(PlantData plantData)
    {
        // The large sprite's name must contain an underscore. The text is the plant name, the part
        // after the first underscore and the plant ID; for example, a sprite named "a_b_c" adds
        // "b".
        text_PlantName.text = plantData.plantName + " - " + plantData.large.name.Split('_')[1] + "/" + plantData.plantID;

        // Each call adds a new instance under container, moved down by half its displayed height.
        // Code that replaces the plant must destroy the old smallAnim first, as UpdatePlant does.
        smallAnim = GameObject.Instantiate(plantData.small, container);
        Vector3 pos = smallAnim.transform.localPosition;
        pos.y = -height * 0.5f; // To match spacing we have in our paper sketches 
        smallAnim.transform.localPosition = pos;
    }
    /// <summary>
    /// Stores the zero-based day and visit at which this plant is required, shows both labels and
    /// fills them through UpdatePlant.
    /// </summary>
    public void SetPlant(PlantData plantData, int dayIndex, int visitIndex)
    {
        dayIndexPlantReceivedAt = dayIndex;
        visitIndexPlantReceivedAt = visitIndex;
        label_PlantReceived.gameObject.SetActive(true);
        label_PageReceived.gameObject.SetActive(true);

        UpdatePlant(plantData);
    }
    /// <summary>
    /// Rebuilds the display for plantData. It removes the old animation and looks up where the
    /// plant and its page are received, relative to the stored indices. Each label turns red when
    /// the source is not found or lies in the future, and white otherwise. Finally it recreates the
    /// animation and closes any open selector.
    /// </summary>
    public void UpdatePlant(PlantData plantData)
    {
        Destroy(smallAnim);

        ReceivedAtInfo plantReceived = this.GetPlantReceivedAt(plantData, dayIndexPlantReceivedAt, visitIndexPlantReceivedAt);
        ReceivedAtInfo pageReceived = this.GetPageReceivedAt(plantData, dayIndexPlantReceivedAt, visitIndexPlantReceivedAt);
        label_PlantReceived.SetText(plantReceived.str);
        if (!plantReceived.found)
        {
            label_PlantReceived.SetColour(Color.red);
        }
        else
        {
            label_PlantReceived.SetColour(Color.white);
        }
        label_PageReceived.SetText(pageReceived.str);
        if (!pageReceived.found)
        {
            label_PageReceived.SetColour(Color.red);
        }
        else
        {
            label_PageReceived.SetColour(Color.white);
        }

        this.SetPlantInfo(plantData);
        Destroy(plantSelectorObj);
        plantSelectorObj = null;
    }


    /// <summary>
    /// Both arguments are zero-based indices. Callers compare with &lt;=, so a plant or page
    /// received at the very same visit counts as already received.
    /// </summary>
    private float DecimalPos(int dayIndex, int visitIndex)
    {
        // Decimal position for comparing days, E.g. Day 2, Visit 3 = 2.3

        return dayIndex + visitIndex * 0.1f;
    }
    /// <summary>
    /// Finds the first source of plantData's book page. It checks starting pages, then pages
    /// reached through starting items, then goes day by day. For each day i after the first, it
    /// checks the clue given at the end of day i-1, which counts as received when i &lt;= dayIndex.
    /// It then checks each visit j in order. The first hit returns, so a later source never
    /// replaces an earlier one, even when the earlier one is in the future.
    /// </summary>
    private ReceivedAtInfo GetPageReceivedAt(PlantData plantData, int dayIndex, int visitIndex)
    {
        // Starting pages
        for (int i = 0; i < startingData.startingPages.Length; i++)
        {
            if (startingData.startingPages[i] == plantData)
            {
                return new ReceivedAtInfo("Starting Page");
            }
        }
        for (int i = 0; i < startingData.startingItems.Length; i++)
        {
            if (this.PageIsReceivedFromItem(plantData, startingData.startingItems[i]))
            {
                return new ReceivedAtInfo("Page received as a result of starting item.");
            }
        }





        for (int i = 0; i < allVisits.days.Length; i++)
        {
            // Check clue at end of previous day
            if (i > 0 && allVisits.days[i - 1].clueAtEndOfDay != null)
            {
                if (this.PageIsReceivedFromItem(plantData, allVisits.days[i - 1].clueAtEndOfDay))
                {
                    if (i <= dayIndex)
                    {
                        // Clue messages number the day as i + 1, while visit messages use the
                        // day's dayNo field.
                        return new ReceivedAtInfo("Page received from Clue (Day " + (i + 1) + ")");
                    }
                    else
                    {
                        return new ReceivedAtInfo(false, "WARNING, page received from clue in the future: Day " + (i + 1));
                    }
                }
            }



            for (int j = 0; j < allVisits.days[i].visits.Length; j++)
            {
                string mapEventReceivedIn = this.PageIsReceivedAtOptions(plantData, allVisits.days[i].visits[j].options);
                if (!string.IsNullOrEmpty(mapEventReceivedIn))
                {
                    // "Direct" means the page is in the visit option's own rewards. Any other
                    // non-empty value is the grid reference of the map entry, reached through a
                    // rewarded desk item, that holds the page, and it is added to the message.
                    if (mapEventReceivedIn == "Direct")
                    {
                        if (this.DecimalPos(i,j) <= this.DecimalPos(dayIndex, visitIndex))
                        {
                            return new ReceivedAtInfo("Page received on Day " + allVisits.days[i].dayNo + ", Visit " + (j + 1) + " (" + allVisits.days[i].visits[j].character.fullName + ")");
                            
                        }
                        else
                        {
                            return new ReceivedAtInfo(false, "WARNING, page received in the future: Day " + allVisits.days[i].dayNo + ", Visit " + (j + 1) + " (" + allVisits.days[i].visits[j].character.fullName + ")");
                        }
                    }
                    else
                    {
                        if (this.DecimalPos(i, j) <= this.DecimalPos(dayIndex, visitIndex))
                        {
                            return new ReceivedAtInfo("Page received on Day " + allVisits.days[i].dayNo + ", Visit " + (j + 1) + " (" + allVisits.days[i].visits[j].character.fullName + ") --> Map Event: " + mapEventReceivedIn);
                            
                        }
                        else
                        {
                            return new ReceivedAtInfo(false, "WARNING, page received in the future: Day " + allVisits.days[i].dayNo + ", Visit " + (j + 1) + " (" + allVisits.days[i].visits[j].character.fullName + ") --> Map Event: " + mapEventReceivedIn);
                        }
                    }
                }
            }
        }

        return new ReceivedAtInfo(false, "WARNING, page not found");
    }

    /// <summary>
    /// Uses the same scan order as GetPageReceivedAt, with one extra step per visit. If the visit
    /// allows opening the drawer, the MyEditor's drawerRewards are checked before that visit's
    /// options, so a drawer source wins over the visit's own rewards. When nothing is found, an
    /// error is also logged.
    /// </summary>
    private ReceivedAtInfo GetPlantReceivedAt(PlantData plantData, int dayIndex, int visitIndex)
    {
        // Starting plants
        for (int i = 0; i < startingData.startingPlants.Length; i++)
        {
            if (startingData.startingPlants[i] == plantData)
            {
                return new ReceivedAtInfo("Starting Plant");
            }
        }
        for (int i = 0; i < startingData.startingItems.Length; i++)
        {
            if (this.PlantIsReceivedFromItem(plantData, startingData.startingItems[i]))
            {
                return new ReceivedAtInfo("Plant received as a result of starting item.");
            }
        }





        for (int i = 0; i < allVisits.days.Length; i++)
        {
            // Check clue at end of previous day
            if (i > 0 && allVisits.days[i - 1].clueAtEndOfDay != null)
            {
                if (this.PlantIsReceivedFromItem(plantData, allVisits.days[i - 1].clueAtEndOfDay))
                {
                    if (i <= dayIndex)
                    {
                        return new ReceivedAtInfo("Plant received from Clue (Day " + (i + 1) + ")");
                    }
                    else
                    {
                        return new ReceivedAtInfo(false, "WARNING, plant received from clue in the future: Day " + (i + 1));
                    }
                }
            }



            for (int j = 0; j < allVisits.days[i].visits.Length; j++)
            {
                // Drawer messages name only the day, not the visit, although the time comparison
                // still uses this visit's position.
                if (allVisits.days[i].visits[j].canOpenDrawerAfterVisit)
                {
                    MyEditor editor = FindObjectOfType<MyEditor>();
                    string mapEventReceivedin = this.PlantIsReceivedFromRewards(plantData, editor.drawerRewards);
                    if (!string.IsNullOrEmpty(mapEventReceivedin))
                    {
                        if (mapEventReceivedin == "Direct")
                        {
                            if (this.DecimalPos(i, j) <= this.DecimalPos(dayIndex, visitIndex))
                            {
                                return new ReceivedAtInfo("Plant received on Day " + allVisits.days[i].dayNo + " (Secret drawer)");
                                
                            }
                            else
                            {
                                return new ReceivedAtInfo(false, "WARNING, plant received in the future: Day " + allVisits.days[i].dayNo + " (Secret drawer)");
                            }
                        }
                        else
                        {
                            if (this.DecimalPos(i, j) <= this.DecimalPos(dayIndex, visitIndex))
                            {
                                return new ReceivedAtInfo("Plant received on Day " + allVisits.days[i].dayNo + " (Secret drawer) --> Map Event: " + mapEventReceivedin);
                                
                            }
                            else
                            {
                                return new ReceivedAtInfo(false, "WARNING, plant received in the future: Day " + allVisits.days[i].dayNo + " (Secret drawer) --> Map Event: " + mapEventReceivedin);
                            }
                        }
                    }
                }



                string mapEventReceivedIn = this.PlantIsReceivedAtOptions(plantData, allVisits.days[i].visits[j].options);
                if (!string.IsNullOrEmpty(mapEventReceivedIn))
                {
                    if (mapEventReceivedIn == "Direct")
                    {
                        if (this.DecimalPos(i, j) <= this.DecimalPos(dayIndex, visitIndex))
                        {
                            return new ReceivedAtInfo("Plant received on Day " + allVisits.days[i].dayNo + ", Visit " + (j + 1) + " (" + allVisits.days[i].visits[j].character.fullName + ")");
                            
                        }
                        else
                        {
                            
                            return new ReceivedAtInfo(false, "WARNING, plant received in the future: Day " + allVisits.days[i].dayNo + ", Visit " + (j + 1) + " (" + allVisits.days[i].visits[j].character.fullName + ")");
                        }
                    }
                    else
                    {
                        if (this.DecimalPos(i, j) <= this.DecimalPos(dayIndex, visitIndex))
                        {
                            return new ReceivedAtInfo("Plant received on Day " + allVisits.days[i].dayNo + ", Visit " + (j + 1) + " (" + allVisits.days[i].visits[j].character.fullName + ") --> Map Event: " + mapEventReceivedIn);
                            
                        }
                        else
                        {
                            return new ReceivedAtInfo(false, "WARNING, plant received in the future: Day " + allVisits.days[i].dayNo + ", Visit " + (j + 1) + " (" + allVisits.days[i].visits[j].character.fullName + ") --> Map Event: " + mapEventReceivedIn);
                        }
                    }
                }
            }
        }


        Debug.LogError("Plant not found: " + plantData.plantName);
        return new ReceivedAtInfo(false, "WARNING, plant not found");
    }
    /// <summary>
    /// Envelope items take their grid reference from their letter instead of from the item itself.
    /// An item with no reference leads nowhere and gives false.
    /// </summary>
    private bool PageIsReceivedFromItem(PlantData plantData, ItemData itemData)
    {
        string gridRef = itemData.leadsToGridRef;
        if (itemData is EnvelopeData)
        {
            gridRef = (itemData as EnvelopeData).letter.leadsToGridRef;
        }
        
        if (!string.IsNullOrEmpty(gridRef))
        {
            MapEntry mapEntry = allMapEntries.GetMapEntry(gridRef);
            if (this.PageIsReceivedAtMapEntry(plantData, mapEntry))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Resolves the item the same way as PageIsReceivedFromItem, but checks the map entry for the
    /// plant instead of the page.
    /// </summary>
    private bool PlantIsReceivedFromItem(PlantData plantData, ItemData itemData)
    {
        string gridRef = itemData.leadsToGridRef;
        if (itemData is EnvelopeData)
        {
            gridRef = (itemData as EnvelopeData).letter.leadsToGridRef;
        }
        
        if (!string.IsNullOrEmpty(gridRef))
        {
            MapEntry mapEntry = allMapEntries.GetMapEntry(gridRef);
            if (this.PlantIsReceivedAtMapEntry(plantData, mapEntry))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns the first non-empty result over the options, in order, or null when no option yields
    /// the plant.
    /// </summary>
    private string PlantIsReceivedAtOptions(PlantData plantData, EventOption[] options)
    {
        for (int i = 0; i < options.Length; i++)
        {
            string mapEventReceivedIn = this.PlantIsReceivedFromRewards(plantData, options[i].rewards);
            if (!string.IsNullOrEmpty(mapEventReceivedIn))
            {
                return mapEventReceivedIn;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns "Direct" when plantData is among the reward plants. Otherwise it returns the grid
    /// reference of the first desk item whose linked map entry yields the plant, or null if there
    /// is none. Direct plants are checked before any desk item.
    /// </summary>
    private string PlantIsReceivedFromRewards(PlantData plantData, EventReward rewards)
    {
        for (int j = 0; j < rewards.plants.Length; j++)
        {
            if (rewards.plants[j] == plantData)
            {
                return "Direct";
            }
        }

        for (int j = 0; j < rewards.deskItems.Length; j++)
        {
            ItemData itemData = rewards.deskItems[j];
            string gridRef = itemData.leadsToGridRef;
            if (itemData is EnvelopeData)
            {
                gridRef = (itemData as EnvelopeData).letter.leadsToGridRef;
            }
            
            if (!string.IsNullOrEmpty(gridRef))
            {
                MapEntry mapEntry = allMapEntries.GetMapEntry(gridRef);
                if (this.PlantIsReceivedAtMapEntry(plantData, mapEntry))
                {
                    return gridRef;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Decides recursively whether a map entry can yield the plant. It checks the main options,
    /// then each trigger-dependent variant, then the continuation. When a continuation exists its
    /// result is returned directly, so the magic viewer locations are checked only for entries
    /// without one. Those locations come from the scene's MyEditor, and each is searched
    /// recursively.
    /// </summary>
    private bool PlantIsReceivedAtMapEntry(PlantData plantData, MapEntry mapEntry)
    {
        
        if (!string.IsNullOrEmpty(this.PlantIsReceivedAtOptions(plantData, mapEntry.entry.options)))
        {
            return true;
        }

        // Trigger dependent entries could have the plant
        for (int i = 0; i < mapEntry.triggerDependentEntries.Count; i++)
        {
            if (!string.IsNullOrEmpty(this.PlantIsReceivedAtOptions(plantData, mapEntry.triggerDependentEntries[i].entry.options)))
            {
                return true;
            }
        }



        if (mapEntry.continuedEntry != null)
        {
            return this.PlantIsReceivedAtMapEntry(plantData, mapEntry.continuedEntry);
        }

        if (mapEntry.canUseMagicViewerAfter)
        {
            MyEditor editor = FindObjectOfType<MyEditor>();
            for (int i = 0; i < editor.magicViewerMapLocations.Length; i++)
            {
                MapEntry nextMapEntry = allMapEntries.GetMapEntry(editor.magicViewerMapLocations[i]);

                if (this.PlantIsReceivedAtMapEntry(plantData, nextMapEntry))
                {
                    return true;
                }
            }






        }
        return false;
    }

    /// <summary>
    /// For each option, a matching book page gives "Direct". A desk item leading to a map entry
    /// that holds the page gives that grid reference. The first option with either result wins.
    /// </summary>
    private string PageIsReceivedAtOptions(PlantData plantData, EventOption[] options)
    {
        for (int i = 0; i < options.Length; i++)
        {
            for (int j = 0; j < options[i].rewards.plant_BookPages.Length; j++)
            {
                if (options[i].rewards.plant_BookPages[j] == plantData)
                {
                    return "Direct";
                }
            }

            for (int j = 0; j < options[i].rewards.deskItems.Length; j++)
            {
                ItemData itemData = options[i].rewards.deskItems[j];
                string gridRef = itemData.leadsToGridRef;
                if (itemData is EnvelopeData)
                {
                    gridRef = (itemData as EnvelopeData).letter.leadsToGridRef;
                }
                
                if (!string.IsNullOrEmpty(gridRef))
                {
                    MapEntry mapEntry = allMapEntries.GetMapEntry(gridRef);
                    if (this.PageIsReceivedAtMapEntry(plantData, mapEntry))
                    {
                        return gridRef;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Checks the main options, then the trigger-dependent variants, then follows the continuation
    /// chain to its end.
    /// </summary>
    private bool PageIsReceivedAtMapEntry(PlantData plantData, MapEntry mapEntry)
    {
        if (!string.IsNullOrEmpty(this.PageIsReceivedAtOptions(plantData, mapEntry.entry.options)))
        {
            return true;
        }

        // Trigger dependent entries could have the page
        for (int i = 0; i < mapEntry.triggerDependentEntries.Count; i++)
        {
            if (!string.IsNullOrEmpty(this.PageIsReceivedAtOptions(plantData, mapEntry.triggerDependentEntries[i].entry.options)))
            {
                return true;
            }
        }


        if (mapEntry.continuedEntry != null)
        {
            return this.PageIsReceivedAtMapEntry(plantData, mapEntry.continuedEntry);
        }

        return false;
    }
}

/*
 * Renders one map event into the editor layout as a vertical list of child objects under this
 * transform: the title, the event text, an optional sketch, then for each option its required
 * plant, the triggers it sets, its rewards and any follow-on map entries. The overload that takes
 * required triggers first inserts trigger labels near the top of the child list and then hands
 * over to the shorter overload, which appends everything else in order. Follow-on grid references
 * go back to the scene's MyEditor, so one call can grow into a chain of events that share the same
 * day and visit indices.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyEditor_MapEvent : MonoBehaviour
{
    public Text text_Title;
    public Text text_Event;
    public Image image_Sketch;
    public GameObject plantRequiredPrefab;
    public GameObject rewardsPrefab;
    public GameObject arrowPrefab;
    public GameObject labelPrefab;

    public void SetMapEvent(string gridRef ,SingleMapEntry mapEntry, Trigger[] requiredTriggers, int dayIndex, int visitIndex, bool continuation)
    {
        GameObject labelObj = Instantiate(labelPrefab, this.transform);
        // Sibling index 1 puts this header just after the first existing child, ahead of anything
        // the other overload appends. Trigger labels then take indices 2, 3 and so on, so two
        // triggers give the order header, trigger 0 at index 2, trigger 1 at index 3. An empty
        // array turns this header into a red warning instead.
        labelObj.transform.SetSiblingIndex(1);
        
        if (requiredTriggers.Length > 0)
        {

            labelObj.GetComponent<MyEditor_Label>().SetText("Required Triggers:");
            labelObj.GetComponent<MyEditor_Label>().SetColour(MyEditor.triggerColour);

            for (int i = 0; i < requiredTriggers.Length; i++)
            {
                GameObject triggerLabel = Instantiate(labelPrefab, this.transform);
                triggerLabel.GetComponent<MyEditor_Label>().SetColour(MyEditor.triggerColour);
                triggerLabel.transform.SetSiblingIndex((2 + i));
                // Each branch adds ": NOT SET" when the trigger must be absent. A trigger type
                // outside these four still gets a coloured label, but no text is set on it.
                if (requiredTriggers[i].triggerType == TriggerType.NamedTrigger)
                {
                    triggerLabel.GetComponent<MyEditor_Label>().SetText(requiredTriggers[i].namedTrigger.ToString() + (requiredTriggers[i].triggerMustNotBeSet ? ": NOT SET" : ""));
                }
                else if (requiredTriggers[i].triggerType == TriggerType.PlantOwned)
                {
                    triggerLabel.GetComponent<MyEditor_Label>().SetText("Got plant: " + requiredTriggers[i].plant.plantName + (requiredTriggers[i].triggerMustNotBeSet ? ": NOT SET" : ""));
                }
                else if (requiredTriggers[i].triggerType == TriggerType.ItemOwned)
                {
                    triggerLabel.GetComponent<MyEditor_Label>().SetText("Got item: " + requiredTriggers[i].item.name + (requiredTriggers[i].triggerMustNotBeSet ? ": NOT SET" : ""));
                }
                else if (requiredTriggers[i].triggerType == TriggerType.BookPageOwned)
                {
                    triggerLabel.GetComponent<MyEditor_Label>().SetText("Got book page: " + requiredTriggers[i].plant.plantName + (requiredTriggers[i].triggerMustNotBeSet ? ": NOT SET" : ""));
                }
            }
        }
        else
        {
            labelObj.GetComponent<MyEditor_Label>().SetText("WARNING: Required triggers not given");
            labelObj.GetComponent<MyEditor_Label>().SetColour(Color.red);
        }

        // The event body is drawn by the shared overload, so the trigger labels are only an
        // addition placed above it.
        SetMapEvent(gridRef, mapEntry, dayIndex, visitIndex, continuation);
    }



    /// <summary>
    /// Appends the event body. dayIndex and visitIndex are zero-based and are passed unchanged to
    /// the plant, reward and follow-on displays, so their received-at checks compare against this
    /// event's point in time.
    /// </summary>
    public void SetMapEvent(string gridRef, SingleMapEntry mapEntry, int dayIndex, int visitIndex, bool continuation)
    {
        // continuation only changes the title suffix; the rest of the event is drawn the same way.
        if (continuation)
        {
            text_Title.text = "Map Event " + gridRef + " (Continued)";
        }
        else
        {
            text_Title.text = "Map Event " + gridRef;
        }
        

        text_Event.text = mapEntry.eventText;

            
        
        // This uses Unity's object truth test, so a missing sprite hides the image. SetNativeSize
        // sizes the image to the sprite's own pixel dimensions.
        if (mapEntry.sketch)
        {
            image_Sketch.gameObject.SetActive(true);
            image_Sketch.sprite = mapEntry.sketch;
            image_Sketch.SetNativeSize();
        }
        else
        {
            image_Sketch.gameObject.SetActive(false);
        }





        // The CHOICE header and the option numbers appear only with two or more options. For
        // example, three options give CHOICE, then Option 1, Option 2 and Option 3, each placed
        // before that option's content. A single option is drawn with no labels.
        if (mapEntry.options.Length > 1)
        {
            GameObject choiceLabelObj = Instantiate(labelPrefab, this.transform);
            choiceLabelObj.GetComponent<MyEditor_Label>().SetText("CHOICE");
        }

        for (int i = 0; i < mapEntry.options.Length; i++)
        {
            if (mapEntry.options.Length > 1)
            {
                GameObject choiceLabelObj = Instantiate(labelPrefab, this.transform);
                choiceLabelObj.GetComponent<MyEditor_Label>().SetText("Option " + (i + 1));
            }



            if (mapEntry.options[i].optionType == EventOptionType.PlantRequired)
            {
                GameObject plantRequiredObj = Instantiate(plantRequiredPrefab, this.transform);
                plantRequiredObj.GetComponentInChildren<MyEditor_Plant>().SetPlant(mapEntry.options[i].plantRequired, dayIndex, visitIndex);
            }
            
            // An arrow comes before the trigger list and another before the rewards, so an option
            // that has both shows two arrows.
            if (mapEntry.options[i].triggersToSet.Length > 0)
            {
                GameObject arrowObj = Instantiate(arrowPrefab, this.transform);

                for (int j = 0; j < mapEntry.options[i].triggersToSet.Length; j++)
                {
                    GameObject triggerLabel = Instantiate(labelPrefab, this.transform);
                    triggerLabel.GetComponent<MyEditor_Label>().SetColour(MyEditor.triggerColour);
                    triggerLabel.GetComponent<MyEditor_Label>().SetText("Trigger set: " + mapEntry.options[i].triggersToSet[j].ToString());
                }
            }

            if (mapEntry.options[i].rewards.RequiresRewardDisplay())
            {
                GameObject arrowObj = Instantiate(arrowPrefab, this.transform);

                GameObject rewardsObj = Instantiate(rewardsPrefab, this.transform);
                rewardsObj.GetComponent<MyEditor_Rewards>().AddRewards(mapEntry.options[i].rewards, dayIndex, visitIndex);
            }

            // The scene's MyEditor resolves the linked grid reference, using this transform and
            // the same indices. The follow-on entries are therefore built from here during this
            // same call.
            if (!string.IsNullOrEmpty(mapEntry.options[i].leadsToGridRef))
            {
                MyEditor editor = FindObjectOfType<MyEditor>();
                editor.AddMapEntriesFromGridRef(this.transform, mapEntry.options[i].leadsToGridRef, dayIndex, visitIndex);
            }
        }

    }
}

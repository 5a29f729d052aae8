/*
 * Editor-side checker that replays authored content to find item problems, exposed as two
 * inspector buttons through NaughtyAttributes. ValidateData starts from the items found in the
 * scene and the starting pages. It then walks the days in order, feeding each visit's events
 * through ProcessEvents, which records items and pages given and warns when a required or choice
 * item, or its page, has not been received yet. Receiving an item can pull in location events
 * through CheckForItemLeadingToLocation, so one given item can lead to further items.
 * RunItemSearch is separate and only logs where one chosen item is owned, required or given.
 */
using NaughtyAttributes;
using System.Collections.Generic;
using UnityEngine;

public class DataValidator : MonoBehaviour
{
    // Runtime references
    [SerializeField] AllItems allItems;
    [SerializeField] DaysData allVisits;
    [SerializeField] MapLocationData[] allLocations;
    [SerializeField] StartingData startingData;
    [SerializeField] ItemData itemToSearchFor;

    /// <summary>
    /// Created fresh on each ValidateData run; GetItem, GetPage and the check methods append to or
    /// read these lists, so calling them before ValidateData would hit null lists.
    /// </summary>
    List<ItemData> itemsReceived;
    List<ItemData> pagesReceived;

    /// <summary>
    /// Visit tally per character, reset on each validation run and logged after all days are
    /// walked.
    /// </summary>
    Dictionary<CharacterData, int> characterVisitCounts;

    [Button]
    public void RunItemSearch()
    {
        Debug.Log("Searching for item: " + itemToSearchFor.name);

        // Search for items in the scene
        Item[] items = FindObjectsOfType<Item>(true);
        // Every Item in the scene counts as owned from the start, including inactive ones, since
        // FindObjectsOfType is passed true.
        for (int i = 0; i < items.Length; i++)
        {
            if(items[i].itemData == itemToSearchFor)
            {
                Debug.Log("Item owned from start");
            }
        }

        for (int i = 0; i < startingData.itemBookPagesOwned.Length; i++)
        {
            if(startingData.itemBookPagesOwned[i] == itemToSearchFor)
            {
                Debug.Log("Page owned from start");
            }
        }

        // Visits and location event groups are searched without regard to day order, so this
        // reports where the item appears, not whether it is reachable in time.
        foreach (Day day in allVisits.days)
        {
            for (int i = 0; i < day.visits.Length; i++)
            {
                SearchEvents(day.visits[i].name, day.visits[i].visitEvents, itemToSearchFor);
            }
        }

        foreach (MapLocationData location in allLocations)
        {
            for (int i = 0; i < location.locationEventsWithTriggers.Length; i++)
            {
                SearchEvents(location.name, location.locationEventsWithTriggers[i].locationEvents, itemToSearchFor);
            }
        }

    }

    /// <summary>
    /// Simulates a playthrough in day order, so an item required before the point where it is given
    /// shows up as a warning; items given by events are credited in the order the events appear.
    /// </summary>
    [Button]
    public void ValidateData()
    {
        // Empty holders
        itemsReceived = new List<ItemData>();
        pagesReceived = new List<ItemData>();
        characterVisitCounts = new Dictionary<CharacterData, int>();

        // Get all starting items
        // Search for items in the scene
        Item[] items = FindObjectsOfType<Item>(true);
        for (int i = 0; i < items.Length; i++)
        {
            GetItem(items[i].itemData);
        }

        for (int i = 0; i < startingData.itemBookPagesOwned.Length; i++)
        {
            GetPage(startingData.itemBookPagesOwned[i]);
        }

        // Simulate picking up particular items into a list
        // Check any items received against all requirements
        // Tally up visit counts

        for (int i = 0; i < allVisits.days.Length; i++)
        {
            Debug.Log("____________________DAY" + (i+1) + "____________________");
            // The previous day's clue card is credited at the start of each later day, so the
            // first day receives none; for example, on i = 2 the clue of day index 1 is added
            // before that day's visits.
            if(i > 0)
            {
                GetItem(allVisits.days[i - 1].clueAtEndOfDay);
            }

            for (int j = 0; j < allVisits.days[i].visits.Length; j++)
            {
                Debug.Log("__________Visit" + (j + 1) + "__________");
                // Events run in array order, so within a visit a requirement placed before the
                // event that gives the item still warns.
                ProcessEvents(allVisits.days[i].visits[j].visitEvents);

                // Process visits
                if (characterVisitCounts.ContainsKey(allVisits.days[i].visits[j].character))
                {
                    characterVisitCounts[allVisits.days[i].visits[j].character]++;
                }
                else
                {
                    characterVisitCounts.Add(allVisits.days[i].visits[j].character, 1);
                }
            }
        }

        foreach (CharacterData character in characterVisitCounts.Keys)
        {
            Debug.Log(character.fullName + " visits - " + characterVisitCounts[character]);
        }

        // Every ordered pair of distinct indices is compared, so an item received twice logs two
        // errors and one received three times logs six.
        for (int i = 0; i < itemsReceived.Count; i++)
        {
            for (int j = 0; j < itemsReceived.Count; j++)
            {
                if (i == j) continue;

                if (itemsReceived[i] == itemsReceived[j])
                {
                    Debug.LogError("WARNING: This item is received multiple times: " + LocalizationHandler.GetLocalizedString(itemsReceived[i].itemName) + " - " + itemsReceived[i].name);
                }
            }
        }

        for (int i = 0; i < pagesReceived.Count; i++)
        {
            for (int j = 0; j < pagesReceived.Count; j++)
            {
                if (i == j) continue;

                if (pagesReceived[i] == pagesReceived[j])
                {
                    Debug.LogError("WARNING: This item PAGE is received multiple times: " + LocalizationHandler.GetLocalizedString(pagesReceived[i].itemName) + " - " + pagesReceived[i].name);
                }
            }
        }

    }

    /// <summary>
    /// Dispatches on the runtime event type: requirement and choice events are checked against what
    /// has been received so far, and give events add items or pages; other event types are ignored.
    /// Both items of a choice are checked, so a warning appears if either is missing.
    /// </summary>
    void ProcessEvents(SequencedEvent[] events)
    {
        for (int i = 0; i < events.Length; i++)
        {
            if (events[i] is ItemRequiredEvent)
            {
                var itemRequiredEvent = events[i] as ItemRequiredEvent;

                Debug.Log("Item required: " + LocalizationHandler.GetLocalizedString(itemRequiredEvent.item.itemName));
                RunItemChecks(itemRequiredEvent.item);
            }
            else if (events[i] is ItemChoiceEvent)
            {
                var itemChoiceEvent = events[i] as ItemChoiceEvent;
                Debug.Log("CHOICE");
                Debug.Log("Item A: " + LocalizationHandler.GetLocalizedString(itemChoiceEvent.itemA.item.itemName));
                RunItemChecks(itemChoiceEvent.itemA.item);

                Debug.Log("Item B: " + LocalizationHandler.GetLocalizedString(itemChoiceEvent.itemB.item.itemName));
                RunItemChecks(itemChoiceEvent.itemB.item);
            }
            else if (events[i] is ItemGiveEvent)
            {
                // Each given item goes through GetItem, which can process location events and give
                // more items before the next item in this array.
                var itemGiveEvent = events[i] as ItemGiveEvent;
                for (int j = 0; j < itemGiveEvent.items.Length; j++)
                {
                    GetItem(itemGiveEvent.items[j]);
                }
            }
            else if (events[i] is ItemPageGiveEvent)
            {
                var itemPageGiveEvent = events[i] as ItemPageGiveEvent;

                for (int j = 0; j < itemPageGiveEvent.items.Length; j++)
                {
                    GetPage(itemPageGiveEvent.items[j]);
                }
            }
        }
    }

    /// <summary>
    /// An item counts as usable only when both the item and its page have been received; each
    /// missing part logs its own error.
    /// </summary>
    void RunItemChecks(ItemData itemData)
    {
        if (!CheckIfHaveItem(itemData))
        {
            Debug.LogError("WARNING: You do not have this item yet");
        }

        if (!CheckIfHaveItemPage(itemData))
        {
            Debug.LogError("WARNING: You do not have this item page yet");
        }
    }

    // Check against available items
    bool CheckIfHaveItem(ItemData itemData)
    {
        // Linear scan comparing with ==; an empty list returns false.
        for (int i = 0; i < itemsReceived.Count; i++)
        {
            if (itemsReceived[i] == itemData)
            {
                return true;
            }
        }

        return false;
    }

    // Check against available items
    bool CheckIfHaveItemPage(ItemData itemData)
    {
        for (int i = 0; i < pagesReceived.Count; i++)
        {
            if (pagesReceived[i] == itemData)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Records the item, then follows it into any location it opens; duplicates are still appended
    /// so the later duplicate scan can report them.
    /// </summary>
    void GetItem(ItemData itemData)
    {
        Debug.Log("Get item: " + LocalizationHandler.GetLocalizedString(itemData.itemName) + " (" + itemData.name + ")");
        itemsReceived.Add(itemData);

        CheckForItemLeadingToLocation(itemData);
    }

    void GetPage(ItemData itemData)
    {
        Debug.Log("Get page: " + LocalizationHandler.GetLocalizedString(itemData.itemName));
        pagesReceived.Add(itemData);
    }

    /// <summary>
    /// Finds location event groups this item opens and processes their events as if the player went
    /// there. For an envelope, the letter inside is received as well, and location matching runs
    /// for the letter instead of the envelope. Otherwise, a group matches when one of its
    /// SetTriggerEvent events sets the item's doneOnceThisTriggerIsSet trigger. Only if none did is
    /// the group checked for a required ItemRequiredTrigger naming this item.
    /// </summary>
    void CheckForItemLeadingToLocation(ItemData itemData)
    {
        // Special case - envelope
        if (itemData is EnvelopeItemData)
        {
            EnvelopeItemData data = itemData as EnvelopeItemData;
            GetItem(data.letterData);
            return;
        }

        for (int i = 0; i < allLocations.Length; i++)
        {
            for (int j = 0; j < allLocations[i].locationEventsWithTriggers.Length; j++)
            {
                bool processed = false;

                // Check triggers that are set
                for (int k = 0; k < allLocations[i].locationEventsWithTriggers[j].locationEvents.Length; k++)
                {
                    if (allLocations[i].locationEventsWithTriggers[j].locationEvents[k] is SetTriggerEvent)
                    {
                        var triggerEvent = allLocations[i].locationEventsWithTriggers[j].locationEvents[k] as SetTriggerEvent;

                        for (int l = 0; l < triggerEvent.triggersToSet.Length; l++)
                        {
                            if (triggerEvent.triggersToSet[l] == itemData.doneOnceThisTriggerIsSet)
                            {
                                Debug.Log("This item leads to a location: " + allLocations[i].name);
                                ProcessEvents(allLocations[i].locationEventsWithTriggers[j].locationEvents);
                                // This flag only stops the required-trigger pass below for this
                                // same group.
                                processed = true;
                            }
                        }
                    }
                }

                if (!processed)
                {
                    // Check triggers that are required
                    for (int k = 0; k < allLocations[i].locationEventsWithTriggers[j].requiredTriggers.Length; k++)
                    {
                        if (allLocations[i].locationEventsWithTriggers[j].requiredTriggers[k].trigger is ItemRequiredTrigger)
                        {
                            ItemRequiredTrigger trigger = allLocations[i].locationEventsWithTriggers[j].requiredTriggers[k].trigger as ItemRequiredTrigger;
                            if (trigger.itemData == itemData)
                            {
                                Debug.Log("This item leads to a location: " + allLocations[i].name);
                                ProcessEvents(allLocations[i].locationEventsWithTriggers[j].locationEvents);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Logs where itemData is required, offered in a choice, acquired or given as a page in one
    /// event list, labelled with eventName. A letter found inside an envelope is searched as that
    /// envelope instead: the first matching envelope is used and the letter itself is not searched.
    /// </summary>
    void SearchEvents(string eventName, SequencedEvent[] events, ItemData itemData)
    {
        if(itemData is LetterItemData)
        {
            for (int i = 0; i < allItems.envelopeItems.Length; i++)
            {
                if (allItems.envelopeItems[i].letterData == itemData)
                {
                    Debug.Log("Item is a letter that comes in an envelope, searching for the envelope instead");
                    SearchEvents(eventName, events, allItems.envelopeItems[i]);
                    return;
                }
            }
        }

        for (int i = 0; i < events.Length; i++)
        {
            if (events[i] is ItemRequiredEvent)
            {
                var itemRequiredEvent = events[i] as ItemRequiredEvent;

                if (itemRequiredEvent.item == itemData)
                {
                    Debug.Log("Item is required in: " + eventName);
                }
            }
            else if (events[i] is ItemChoiceEvent)
            {
                var itemChoiceEvent = events[i] as ItemChoiceEvent;

                if (itemChoiceEvent.itemA.item == itemData)
                {
                    Debug.Log("Item is required in a choice: " + eventName);
                }

                if (itemChoiceEvent.itemB.item == itemData)
                {
                    Debug.Log("Item is required in a choice: " + eventName);
                }
            }
            else if (events[i] is ItemGiveEvent)
            {
                var itemGiveEvent = events[i] as ItemGiveEvent;

                for (int j = 0; j < itemGiveEvent.items.Length; j++)
                {
                    if (itemGiveEvent.items[j] == itemData)
                    {
                        Debug.Log("Item is acquired in: " + eventName);
                    }
                }
            }
            else if (events[i] is ItemPageGiveEvent)
            {
                var itemPageGiveEvent = events[i] as ItemPageGiveEvent;

                for (int j = 0; j < itemPageGiveEvent.items.Length; j++)
                {
                    if (itemPageGiveEvent.items[j] == itemData)
                    {
                        Debug.Log("Item page is acquired in: " + eventName);
                    }
                }
            }
        }
    }

}

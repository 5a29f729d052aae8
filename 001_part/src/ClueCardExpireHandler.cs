/*
 * Retires clue cards when their trigger fires. On each trigger set it looks for the first active
 * clue card whose data names that trigger. It spawns the expire animation from a 532x888 render of
 * the card, removes the item from its location, destroys the card object a second later, counts it
 * as solved and awards achievements. The matched items are only marked as used through UseItem
 * when the current map event is exited.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClueCardExpireHandler : MonoBehaviour
{
    [SerializeField]
    private Transform animContainer;
    [SerializeField]
    private PageTextureCreator clueCardTextureCreator;
    [SerializeField]
    private ClueCardExpireAnimation prefab_ClueCardExpireAnimation;
    [SerializeField]
    private AllItems allItems;

    /// <summary>
    /// Cards retired during the current map event, waiting for OnExitedMapEvent to mark them as
    /// used.
    /// </summary>
    private List<Item> preparingToUse = new List<Item>();

    private void OnEnable()
    {
        PlayerData.onTriggerSet += OnTriggerSet;
        MapEvent.onExitedMapEvent += OnExitedMapEvent;
    }

    private void OnDisable()
    {
        PlayerData.onTriggerSet -= OnTriggerSet;
        MapEvent.onExitedMapEvent -= OnExitedMapEvent;
    }

    private void OnTriggerSet(NamedTrigger trigger)
    {
        List<Item> items = ItemListHandler.GetAllActiveCluecardItems();

        for(int i = 0; i < items.Count; i++)
        {
            // The render is made before the item is removed from its current location.
            if(items[i].itemData.doneOnceThisTriggerIsSet == trigger)
            {
                AnimateClueCardOut(items[i]);
                items[i].RemoveFromCurrentLocation();
                preparingToUse.Add(items[i]);
                GameObject card = items[i].gameObject;
                // Copies the GameObject into a local so the delayed call keeps a reference to it.
                LeanTween.delayedCall(1f, () => { DestroyCard(card); });
                
                PlayerData.currentSave.clueCardsSolved++;

                AchievementHandler.AwardAchievement(AchievementHandler.achievementID_Explorer);
                if (GetTotalUsedClueCards() >= 17)
                {
                    AchievementHandler.AwardAchievement(AchievementHandler.achievementID_TarotReader);
                }

                // Returns after the first match, so one trigger retires at most one card.
                return;
            }
        }
    }

    private int GetTotalUsedClueCards()
    {
        // Starts at one and adds one per used item whose data is ClueCardData. The card just
        // retired is not yet in usedItems, because UseItem runs only when the map event is exited.
        int total = 1;

        for(int i = 0; i < PlayerData.currentSave.usedItems.Count; i++)
        {
            ItemData item = allItems.GetItemByID(PlayerData.currentSave.usedItems[i].ID);
            if (item is ClueCardData)
            {
                total++;
            }
        }

        Debug.Log("Total solved Clue Cards = " + total);
        return total;
    }

    private void OnExitedMapEvent()
    {
        for(int i = 0; i < preparingToUse.Count; i++)
        {
            // Marks each queued card as used, then empties the queue so no card is used twice.
            PlayerData.currentSave.UseItem(preparingToUse[i].itemData.ID);
        }
        preparingToUse.Clear();
    }

    private void DestroyCard(GameObject card)
    {
        Destroy(card);
    }

    private void AnimateClueCardOut(Item clueCardItem)
    {
        GameObject card = clueCardItem.gameObject;
        clueCardTextureCreator.SetItemTransform(clueCardItem.itemTransform);
        Instantiate(prefab_ClueCardExpireAnimation, card.transform.position, card.transform.rotation, animContainer).ShowCardAndExit(clueCardTextureCreator.CreateRenderTexture(card, 532, 888));
    }
}

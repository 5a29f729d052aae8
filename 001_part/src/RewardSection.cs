/*
 * Each update first empties the three containers, then refills them from the EventReward arrays.
 * Plants appear as copies of their small model; pages and desk items appear as name texts from one
 * prefab. The sections are shown or hidden last, from the array lengths.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// Lists an older event option's rewards on the identification popup: the plants, the book pages
/// and the desk items, each section hidden when it has nothing.
/// </summary>
public class RewardSection : MonoBehaviour
{
    [SerializeField] private GameObject section_Plants;
    [SerializeField] private Transform container_Plants;
    [SerializeField] private GameObject section_Pages;
    [SerializeField] private Transform container_Pages;
    [SerializeField] private GameObject section_DeskItems;
    [SerializeField] private Transform container_DeskItems;
    [SerializeField] private TextMeshProUGUI prefab_RewardName;

    public void UpdateRewardDisplay(EventReward rewards)
    {
        Clear(container_Plants);
        Clear(container_Pages);
        Clear(container_DeskItems);

        // An empty array leaves its container empty and its section hidden.
        for (int i = 0; i < rewards.plants.Length; i++)
            Instantiate(rewards.plants[i].small, container_Plants);

        for (int i = 0; i < rewards.plant_BookPages.Length; i++)
            Instantiate(prefab_RewardName, container_Pages).text = rewards.plant_BookPages[i].localisedPlantName;

        for (int i = 0; i < rewards.deskItems.Length; i++)
            Instantiate(prefab_RewardName, container_DeskItems).text = rewards.deskItems[i].itemName.GetLocalizedString();

        section_Plants.SetActive(rewards.plants.Length > 0);
        section_Pages.SetActive(rewards.plant_BookPages.Length > 0);
        section_DeskItems.SetActive(rewards.deskItems.Length > 0);
    }

    private void Clear(Transform container)
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during this loop
        // and every child present at the call is removed.
        for (int i = container.childCount - 1; i >= 0; i--)
            Destroy(container.GetChild(i).gameObject);
    }
}

/*
 * Lays out one index page by spawning an entry for each term the index setup assigns to that page,
 * showing its localized text and its items.
 */
using UnityEngine;

public class ItemBookIndexPage : MonoBehaviour
{
    [SerializeField]
    AllItems allItems;

    [SerializeField]
    RectTransform container;

    [SerializeField]
    IndexEntry prefab_IndexEntry;

    public float entryHeight { get; private set; } = 60;
    public float gapHeight { get; private set; } = 8;

    public float GetContainerHeight()
    {
        return container.rect.height;
    }

    public void BuildPage(ItemBook itemBook, IndexSetup indexSetup, int indexPageNumber)
    {
        int start = indexSetup.GetStartIndex(indexPageNumber);
        // Both bounds are inclusive: if page starts are 0 and 7, this page shows terms 0 through
        // 6.
        int end = indexSetup.GetStartIndex(indexPageNumber + 1) - 1;

        for (int i = start; i <= end; i++)
        {
            IndexEntry entry = Instantiate(prefab_IndexEntry, container);
            entry.SetText(indexSetup.termsInUse[i].term.GetLocalizedString());
            entry.AddItems(itemBook, indexSetup.termsWithEntries[indexSetup.termsInUse[i]]);
        }
    }
}

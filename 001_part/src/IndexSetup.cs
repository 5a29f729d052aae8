/*
 * Builds and paginates the item book's index. RunSetup scans each owned item's localized
 * descriptions for index tags, maps each term to the items that use it, and sorts the terms by
 * localized text. The page methods lay the terms out in that order. Each term takes one
 * entryHeight per item plus one gapHeight, and a term that would overflow the container starts a
 * new page. RunSetup must run before any page query.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class IndexSetup
{
    public Dictionary<IndexedTerm, List<ItemData>> termsWithEntries { get; private set; }
    public List<IndexedTerm> termsInUse { get; private set; }
    public ItemBookIndexPage indexPage { get; private set; }

    public void RunSetup(ItemBookIndexPage _indexPage, AllItems allItems, BookIndex index)
    {
        Debug.Log("Run item index setup");

        indexPage = _indexPage;
        termsWithEntries = new Dictionary<IndexedTerm, List<ItemData>>();

        termsInUse = new List<IndexedTerm>();

        //first, check every item you know about, and see if it has terms in
        for (int i = 0; i < PlayerData.currentSave.itemBookPagesOwned.Count; i++)
        {
            ItemData itemData = allItems.GetItemByID(PlayerData.currentSave.itemBookPagesOwned[i]);

            string itemDesc1_Localized = itemData.itemDescription1.GetLocalizedString();
            string itemDesc2_Localized = itemData.itemDescription2.GetLocalizedString();
            string fullItemDescription = itemDesc1_Localized + " " + itemDesc2_Localized;

            string termString = "<index:";
            string termString2 = "</index>";
            // Splitting on the opening tag leaves each term at the start of a later piece. For
            // example, 'a <index:gem>ruby</index>' gives 'gem>ruby</index>', whose text before the
            // first '>' is the identifier 'gem'. Pieces without a closing tag are skipped.
            List<string> indexTriggers = new List<string>(fullItemDescription.Split(termString, System.StringSplitOptions.None));
            for (int j = 0; j < indexTriggers.Count; j++)
            {
                if (indexTriggers[j].Contains(termString2))
                {
                    string identifier = indexTriggers[j].Split(">")[0];

                    IndexedTerm term = index.GetTerm(identifier);

                    // A repeated term is listed once, and each item is listed once per term.
                    if (!termsInUse.Contains(term))
                        termsInUse.Add(term);

                    if (termsWithEntries.ContainsKey(term))
                    {
                        if (!termsWithEntries[term].Contains(itemData))
                            termsWithEntries[term].Add(itemData);
                    }
                    else
                    {
                        termsWithEntries.Add(term, new List<ItemData>() { itemData });
                    }
                }
            }

        }

        termsInUse = termsInUse.OrderBy(o => o.term.GetLocalizedString()).ToList();
    }

    /// <summary>
    /// Repeats the layout walk to find the first term on an index page. Example: with container
    /// 100, entry 20 and gap 10, terms with 2, 2 and 1 items take 50, 50 and 30. The first two fill
    /// page 1, so page 2 starts at index 2.
    /// </summary>
    public int GetStartIndex(int indexPageNumber)
    {
        if (indexPageNumber == 1)
            return 0;

        int numberOfPages = 1;
        float maxSpace = indexPage.GetContainerHeight();
        float curentSpace = 0;
        for (int i = 0; i < termsInUse.Count; i++)
        {
            float spaceItWillTake = 0;
            for (int j = 0; j < termsWithEntries[termsInUse[i]].Count; j++)
            {
                spaceItWillTake += indexPage.entryHeight;
            }
            spaceItWillTake += indexPage.gapHeight;

            if ((curentSpace + spaceItWillTake) > maxSpace)
            {
                numberOfPages++;
                if (numberOfPages == indexPageNumber)
                    return i;
                curentSpace = spaceItWillTake;
            }
            else
            {
                curentSpace += spaceItWillTake;
            }
        }

        return termsInUse.Count;
    }

    /// <summary>
    /// With no terms the loop does not run, so the index still counts as one page.
    /// </summary>
    public int GetTotalPages()
    {
        return GetPageNumber(termsInUse.Count - 1);
    }

    public int GetPageNumberForTerm(IndexedTerm term)
    {
        // A term that is not in the list gives -1, which yields page 1.
        int termIndex = termsInUse.IndexOf(term);
        return GetPageNumber(termIndex);
    }

    /// <summary>
    /// Uses the same walk as GetStartIndex and must stay in step with it, so that jumps land on the
    /// page that shows the term.
    /// </summary>
    private int GetPageNumber(int termIndex)
    {
        int numberOfPages = 1;
        float maxSpace = indexPage.GetContainerHeight();
        float currentSpace = 0;
        for (int i = 0; i <= termIndex; i++)
        {
            float spaceItWillTake = 0;
            for (int j = 0; j < termsWithEntries[termsInUse[i]].Count; j++)
            {
                spaceItWillTake += indexPage.entryHeight;
            }
            spaceItWillTake += indexPage.gapHeight;

            if ((currentSpace + spaceItWillTake) > maxSpace)
            {
                numberOfPages++;
                currentSpace = spaceItWillTake;
            }
            else
            {
                currentSpace += spaceItWillTake;
            }
        }

        return numberOfPages;
    }
}

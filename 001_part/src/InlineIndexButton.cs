/*
 * Inline link that jumps to the index page for its term. It stops being a raycast target until one
 * second after it wakes.
 */
using System.Collections;
using UnityEngine;

public class InlineIndexButton : ButtonClickHandler
{
    [SerializeField] private Touchable touchable;

    private ItemBook itemBook;
    private IndexedTerm term;

    private void Awake()
    {
        touchable.raycastTarget = false;
        StartCoroutine(WaitToEnableButton());
    }

    private IEnumerator WaitToEnableButton()
    {
        yield return new WaitForSeconds(1);
        touchable.raycastTarget = true;
    }

    public void SetItemData(ItemBook itemBook, IndexedTerm term)
    {
        this.itemBook = itemBook;
        this.term = term;
    }

    protected override void OnClick()
    {
        itemBook.GoToIndexPage(term);
    }
}

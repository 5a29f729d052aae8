/*
 * Icon tab that splits all icons into pages holding as many icons as there are select buttons,
 * with left and right buttons that cycle pages and wrap at both ends. Buttons with no icon on the
 * current page are hidden. A page change refills the buttons, clears their highlights, reselects
 * the saved icon and replays only the tab animation. When the saved icon is on another page, the
 * base class logs an error instead of selecting it. Page-button listeners follow the base tab's
 * enable and disable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LabelIconsTab : LabelTab<LabelIcon>
{
    [SerializeField] AnimationGroup pageButtonAnims;
    [SerializeField] Button button_PageLeft;
    [SerializeField] Button button_PageRight;

    int currentPageNumber = 1;

    protected override void OnEnable()
    {
        base.OnEnable();
        button_PageLeft.onClick.AddListener(DecrementPage);
        button_PageRight.onClick.AddListener(IncrementPage);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        button_PageLeft.onClick.RemoveListener(DecrementPage);
        button_PageRight.onClick.RemoveListener(IncrementPage);
    }

    protected override LabelIcon GetLabelData(ItemData itemData)
    {
        return labelDataGetter.GetLabelIcon(itemData);
    }

    protected override void SaveLabelData()
    {
        PlayerData.currentSave.UpdateLabelIcon(currentlyInspectedItem.data.itemData.ID, currentlySelectedButton.data.ID);
    }

    protected override void UpdateData()
    {
        List<LabelIcon> icons = GetIconPage();

        for (int i = 0; i < selectButtons.Length; i++)
        {
            if (i >= icons.Count)
            {
                selectButtons[i].gameObject.SetActive(false);
            }
            else
            {
                selectButtons[i].gameObject.SetActive(true);
                selectButtons[i].SetData(icons[i]);
            }
        }
    }

    /// <summary>
    /// Example: 25 icons and 12 buttons give ceil(2.08) = 3 pages.
    /// </summary>
    int totalPages => Mathf.CeilToInt((float)labelDataGetter.allLabelData.labelIcons.Count / selectButtons.Length);

    private List<LabelIcon> GetIconPage()
    {
        int totalPerPage = selectButtons.Length;

        List<LabelIcon> iconPage = new List<LabelIcon>();

        // Pages are 1-based; for example, page 3 of 25 icons with 12 per page gives start 24 and
        // end 25, so one icon.
        int start = totalPerPage * (currentPageNumber - 1);
        int end = Mathf.Min(start + totalPerPage, labelDataGetter.allLabelData.labelIcons.Count);

        for(int i = start; i < end; i++)
        {
            iconPage.Add(labelDataGetter.allLabelData.labelIcons[i]);
        }

        return iconPage;
    }

    void IncrementPage()
    {
        currentPageNumber++;
        // Going past the last page wraps to page 1.
        if(currentPageNumber > totalPages)
        {
            currentPageNumber = 1;
        }
        OnChangedPage();
    }

    void DecrementPage()
    {
        currentPageNumber--;
        // Going below page 1 wraps to the last page.
        if(currentPageNumber < 1)
        {
            currentPageNumber = totalPages;
        }
        OnChangedPage();
    }

    void OnChangedPage()
    {
        UpdateData();
        DeselectAll();
        SetCurrentlySelectedFromSavedLabel();
        AnimateInWithoutButtons();
    }

    public override void AnimateIn()
    {
        base.AnimateIn();
        pageButtonAnims.AnimateIn();
    }

    void AnimateInWithoutButtons()
    {
        base.AnimateIn();
    }

    public override void AnimateOut()
    {
        base.AnimateOut();
        pageButtonAnims.AnimateOut();
    }
}

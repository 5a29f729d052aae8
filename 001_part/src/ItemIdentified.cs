/*
 * Overlay shown when an item is identified. Init places the item's model at its identified scale
 * and fills in the name and description. It also blurs the background, plays a sound, adds one
 * clue-explanation entry per clue and raises onEnteredOverlay. Exit runs at most once: it unblurs
 * and animates out, and the completion callback raises onExited and destroys the overlay.
 */
using System;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ItemIdentified : MonoBehaviour
{
    //Refs---------------------
    [SerializeField] private TextMeshProUGUI text_ItemName;
    [SerializeField] private TextMeshProUGUI text_ItemDesc;
    [SerializeField] private GameObject cluesHeading;
    [SerializeField] private Transform itemContainer;
    [SerializeField] private TextLayout prefab_ClueExplanation;
    [SerializeField] private RectTransform clueExplanationContainer;
    [SerializeField] private AnimationGroup anims;

    //Events-------------------
    public delegate void OnExited();
    public event OnExited onExited;
    public static event Action onEnteredOverlay;

    //Misc---------------------------
    private BackgroundBlurSetter backgroundBlur;
    private bool exiting;

    public void Init(BackgroundBlurSetter _backgroundBlur, ItemData itemData)
    {
        exiting = false;

        backgroundBlur = _backgroundBlur;

        GameObject itemModel = Instantiate(itemData.prefab, Vector3.zero, Quaternion.identity, itemContainer);
        itemModel.transform.localScale = Vector3.one * itemData.indentifiedScale;

        text_ItemName.text = itemData.itemName.GetLocalizedString();

        
        string fullText = itemData.itemDescription1.GetLocalizedString();
        // Index markup is removed but the text inside it is kept, so "<index:x>key</index>"
        // becomes "key".
        fullText = Regex.Replace(fullText, @"<index:[^>]+>", "");
        fullText = fullText.Replace("</index>", "");
        text_ItemDesc.text = fullText;

        backgroundBlur.Blur();

        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemIdentified);

        // An item with no clue explanations adds no entries.
        for(int i = 0; i < itemData.clueExplanations.Length; i++)
        {
            TextLayout clueExplanation = Instantiate(prefab_ClueExplanation, clueExplanationContainer);
            clueExplanation.SetText(LocalizationHandler.GetLocalizedString(itemData.clueExplanations[i]));
        }

        onEnteredOverlay?.Invoke();
    }

    public void Exit()
    {
        if (exiting)
        {
            return;
        }

        exiting = true;
        backgroundBlur.Unblur();
        anims.AnimateOut(OnAnimatedOut);

        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemIdentifiedExit);
    }

    /// <summary>
    /// Listeners run before the overlay is destroyed.
    /// </summary>
    private void OnAnimatedOut()
    {
        if (onExited != null)
        {
            onExited();
        }
        Destroy(gameObject);
    }
}

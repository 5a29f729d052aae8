/*
 * Overlay that announces newly found items. Init places one model per item under itemContainer,
 * picks singular or plural text by item count, blurs the background and plays the found sounds.
 * Exit runs at most once: it unblurs and animates out. The completion callback then hands the same
 * item array to onExited listeners and destroys the overlay.
 */
using TMPro;
using UnityEngine;

public class ItemDiscovered : MonoBehaviour
{
    //Refs---------------------
    [SerializeField] private Transform itemContainer;
    [SerializeField] private TextMeshProUGUI text_ItemDiscovered;

    [SerializeField] private AnimationGroup anims;

    //Events-------------------
    public delegate void OnExited(ItemData[] itemsData);
    public event OnExited onExited;

    //Data---------------------
    [SerializeField] private UnityEngine.Localization.LocalizedString singleItemText;
    [SerializeField] private UnityEngine.Localization.LocalizedString multiItemText;

    //Misc---------------------------
    private BackgroundBlurSetter backgroundBlur;
    private ItemData[] itemsData;

    /// <summary>
    /// Set by Exit so that repeat clicks during the exit animation are ignored. Init resets it.
    /// </summary>
    private bool exiting;

    public void Init(BackgroundBlurSetter _backgroundBlur, ItemData[] itemsData)
    {
        exiting = false;

        backgroundBlur = _backgroundBlur;
        this.itemsData = itemsData;

        for(int i=0; i<itemsData.Length; i++)
        {
            GameObject itemModel = Instantiate(itemsData[i].prefab, Vector3.zero, Quaternion.identity, itemContainer);
            // Models shrink with the item count. Two items of identified scale 3 each get a scale
            // of 1.5.
            itemModel.transform.localScale = Vector3.one * itemsData[i].indentifiedScale / itemsData.Length;
        }

        text_ItemDiscovered.text = LocalizationHandler.GetLocalizedString(itemsData.Length > 1 ? multiItemText : singleItemText);

        backgroundBlur.Blur();
        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemFoundWhoosh);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemFound);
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

        SoundManager.PlaySingle(SoundManager.Instance.sfx.itemFoundWhoosh);
    }

    /// <summary>
    /// Listeners receive the array given to Init, after which this overlay is destroyed.
    /// </summary>
    private void OnAnimatedOut()
    {
        if(onExited != null)
        {
            onExited(itemsData);
        }
        Destroy(gameObject);
    }
}

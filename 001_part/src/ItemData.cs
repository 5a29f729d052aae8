using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// One item of the shop: its texts, model, scales and behaviour flags. The desk fields (itemID,
/// itemPrefab, grid refs) belong to the older desk items; an itemID of -1 marks an item that is not
/// a desk item.
/// </summary>
[CreateAssetMenu(menuName = ("Data/ItemData"))]
public class ItemData : ScriptableObjectWithID
{
    public LocalizedString itemName;
    public LocalizedString itemDescription1;
    public LocalizedString itemDescription2;
    public LocalizedString[] clueExplanations;
    public LocalizedString rightItemButWrongTriggersHint;

    public ItemType itemType;
    public GameObject prefab;
    public Sprite sketch;

    public float smallScale = 1f;
    public float inspectScale = 1f;
    public float indentifiedScale = 1f;
    public float weight;

    public bool canHaveLabel = true;
    public LabelShapeType labelShapeType;
    public bool canBeCloserInspected;
    public bool bringToExplore;
    public bool isResonant;

    /// <summary>
    /// Once this trigger is set the item counts as dealt with (ticked, archived, clue card retired).
    /// </summary>
    public NamedTrigger doneOnceThisTriggerIsSet;

    public AudioClip dragSFX;
    public float dragSFXFadeOutTime = 0.5f;

    public ThaumicFieldType thaumicField;
    public float thaumicFieldRotation;
    public float thaumicFieldIntensity = 1f;

    public int itemID = -1;
    public GameObject itemPrefab;
    public string leadsToGridRef;
    public string[] secondaryGridRefs;
}

/*
 * Draws an item's label (a shape sprite with shadow, a colour, an optional icon and text) from the
 * SingleLabelData a LabelDataGetter returns, and plays enlarge or shrink animations. UpdateVisuals
 * runs on enable, on start and from SetItemData. It uses the default label when there is no item
 * or no save entry for it, and skips all redrawing when the data equals what was last drawn. The
 * shape type picks which of two layout containers holds the icon and text, and sets the pivot and
 * whether the label turns by -90 degrees.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Label : MonoBehaviour
{
    [SerializeField] LabelDataGetter labelDataGetter;
    [Space(20)]
    [SerializeField] protected TextMeshProUGUI text;
    [Space(20)]
    [SerializeField] private Image image_MainLabel;
    [SerializeField] private Image image_MainLabelShadow;
    [SerializeField] private Image image_MainLabelIcon;
    [Space(20)]
    [SerializeField] RectTransform layout_Vertical;
    [SerializeField] RectTransform layout_Horizontal;
    [SerializeField] private HorizontalLayoutGroup imageLayout;
    [Space(20)]
    [SerializeField] private AnimationGroup enlargeAnimations;
    [SerializeField] private AnimationGroup shrinkAnimations;
    [SerializeField] private AnimationGroup enlargeAnimationsWithRotation;
    [SerializeField] private AnimationGroup shrinkAnimationsWithRotation;
    [SerializeField] bool allowPivotAdjustments = true;

    protected ItemData itemData;

    /// <summary>
    /// Last drawn data. The default struct has null fields, so the first data fetched differs
    /// unless it is also entirely null.
    /// </summary>
    SingleLabelData labelData;
    RectTransform rt;
    AnimationGroup extraEnlargeAnimations;
    SortOrderOverride sortOrderOverride;

    bool isLarge;
    bool shouldRotate;

    public bool labelHasData
    {
        get; private set;
    }

    public Rect visualWorldRect => image_MainLabel.rectTransform.GetWorldRect();

    void OnEnable()
    {
        UpdateVisuals();
    }

    void Start()
    {
        UpdateVisuals();
    }

    public void SetExtraEnlargeAnimations(AnimationGroup animationGroup)
    { 
        this.extraEnlargeAnimations = animationGroup;
    }

    /// <summary>
    /// The SortOrderOverride is added once, on first use, and reused after that.
    /// </summary>
    public void DisplayOnTop()
    {
        if (sortOrderOverride == null)
        {
            sortOrderOverride = gameObject.AddComponent<SortOrderOverride>();
        }
        sortOrderOverride.DisplayOnTop();
    }

    public void Enlarge()
    {
        DisplayOnTop();

        // shouldRotate comes from the last SetShape, and rotated labels use their own animation
        // groups.
        if (shouldRotate)
        {
            enlargeAnimationsWithRotation.AnimateIn();
        }
        else
        {
            enlargeAnimations.AnimateIn();
        }
    }

    public void Shrink()
    {
        if (shouldRotate)
        {
            shrinkAnimationsWithRotation.AnimateOut(OnShrunk);
        }
        else
        {
            shrinkAnimations.AnimateOut(OnShrunk);
        }
    }

    void OnShrunk()
    {
        
    }

    public void SetItemData(ItemData itemData)
    {
        this.itemData = itemData;
        UpdateVisuals();
    }

    public virtual void UpdateVisuals()
    {
        SingleLabelData newData;
        if(itemData == null || !PlayerData.currentSave.ItemSaveExists(itemData.ID))
        {
            newData = labelDataGetter.GetDefaultLabel();
        }
        else
        {
            newData = labelDataGetter.GetLabel(itemData);
        }

        if (newData.IsTheSameAs(labelData))
        {
            return;
        }
        labelData = newData;

        SetShape(newData.shape);
        SetColour(newData.colour);
        SetIcon(newData.icon);
        SetText(newData.text);

        UpdateLayout(newData.shape, newData.icon);

        // True when the text is not blank or the icon has a sprite; for example, text "  " with no
        // icon gives false.
        this.labelHasData = !string.IsNullOrWhiteSpace(newData.text) || IconInUse(newData.icon);
    }

    protected virtual void UpdateLayout(LabelShape labelShape, LabelIcon labelIcon)
    {
        RectTransform layout = GetLayout(labelShape.shapeType);

        layout_Horizontal.gameObject.SetActive(labelShape.shapeType == LabelShapeType.Type1);
        layout_Vertical.gameObject.SetActive(labelShape.shapeType == LabelShapeType.Type2);

        // The icon layout overlaps the text by 10 units: on the left for horizontal Type1, at the
        // bottom for vertical Type2.
        if(labelShape.shapeType == LabelShapeType.Type1)
        {
            imageLayout.padding.left = -10;
            imageLayout.padding.bottom = 0;
        }
        else if (labelShape.shapeType == LabelShapeType.Type2)
        {
            imageLayout.padding.left = 0;
            imageLayout.padding.bottom = -10;
        }

        // SetParent keeps world scale by default, so local scale is reset to one after moving the
        // icon holder and text into the chosen layout.
        image_MainLabelIcon.transform.parent.SetParent(layout);
        image_MainLabelIcon.transform.parent.localScale = Vector3.one;
        
        text.transform.SetParent(layout);
        text.transform.localScale = Vector3.one;

        LabelLayout thisLayout = GetLabelLayout(labelShape, labelIcon);
        layout.localPosition = thisLayout.position;
        layout.sizeDelta = thisLayout.size;
    }

    protected RectTransform GetLayout(LabelShapeType labelShapeType)
    {
        return labelShapeType == LabelShapeType.Type1 ? layout_Horizontal : layout_Vertical;
    }

    private LabelLayout GetLabelLayout(LabelShape labelShape, LabelIcon labelIcon)
    {
        if (IconInUse(labelIcon))
        {
            return labelShape.layoutWithIcon;
        }
        return labelShape.layout;
    }

    private void SetShape(LabelShape labelShape)
    {
        image_MainLabel.sprite = labelShape.sprite;
        image_MainLabelShadow.sprite = labelShape.sprite_Shadow;

        image_MainLabel.SetNativeSize();
        image_MainLabelShadow.SetNativeSize();

        if (allowPivotAdjustments)
        {
            if(rt == null)
            {
                rt = GetComponent<RectTransform>();
            }
            // pivotPosition is an offset from the centre in units; for example, a size of 200x100
            // with offset (50, 0) gives pivot (0.75, 0.5).
            rt.pivot = new Vector2((labelShape.pivotPosition.x + rt.sizeDelta.x * 0.5f) / rt.sizeDelta.x, (labelShape.pivotPosition.y + rt.sizeDelta.y * 0.5f) / rt.sizeDelta.y);
        }

        shouldRotate = labelShape.shouldRotate;
        // InspectLabel instances keep their rotation; all other labels get z -90 when the shape
        // rotates and 0 otherwise.
        if (!(this is InspectLabel))
        {
            Vector3 euler = transform.localEulerAngles;
            if (shouldRotate)
            {
                euler.z = -90f;
            }
            else
            {
                euler.z = 0f;
            }
            transform.localEulerAngles = euler;
        }
    }

    private void SetColour(LabelColour labelColour)
    {
        image_MainLabel.color = labelColour.color;
    }

    bool IconInUse(LabelIcon labelIcon)
    {
        return labelIcon != null && labelIcon.sprite != null;
    }

    private void SetIcon(LabelIcon labelIcon)
    {
        if (!IconInUse(labelIcon))
        {
            image_MainLabelIcon.gameObject.SetActive(false);
            return;
        }

        image_MainLabelIcon.gameObject.SetActive(true);

        image_MainLabelIcon.sprite = labelIcon.sprite;
        image_MainLabelIcon.SetNativeSize();
        // Icons are drawn at 70% of their scale; for example, iconScale 1.5 gives 1.05.
        image_MainLabelIcon.rectTransform.localScale = Vector3.one * labelIcon.iconScale* 0.7f;
    }

    protected virtual void SetText(string labelText)
    {
        text.text = labelText;
    }
}

using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button choosing one way of inspecting an item; it shows its type's icon and reports the type
/// when clicked.
/// </summary>
public class InspectTypeButton : ButtonClickHandler
{
    [SerializeField] private InspectTypeData inspectType;
    [SerializeField] private Image image_Icon;

    public InspectTypeData InspectType => inspectType;

    public event Action<InspectTypeData> onClick;

    private void Awake()
    {
        if (image_Icon != null)
            image_Icon.sprite = inspectType.icon;
    }

    protected override void OnClick()
    {
        onClick?.Invoke(inspectType);
    }
}

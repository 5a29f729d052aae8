/*
 * Picks which thaumic field effect plays from the snap positions of radial buttons. Each
 * ThaumicFieldMonitor lists the snap index every button must hold, and the first monitor whose
 * buttons all match gives the field. Update polls every frame, and UpdateFieldType stops the old
 * field and starts the new one only when the type changes. One field per prefab entry is
 * instantiated in Start and keyed by type. OnEnable hides them all and resets the current type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;




[Serializable]
public class RadialButtonPositionMonitor
{
    [SerializeField] private DraggableButtonRadial button;
    [SerializeField] private int snapIndex;

    public bool IsInPosition()
    {
        return button.currentSnapIndex == snapIndex;
    }
}

[Serializable]
public class ThaumicFieldMonitor
{
    [SerializeField] private RadialButtonPositionMonitor[] buttonPositions;
    [SerializeField] private ThaumicFieldType fieldType;

    public ThaumicFieldType GetField()
    {
        // A monitor with an empty positions array always matches and returns its fieldType.
        for (int i = 0; i < buttonPositions.Length; i++)
        {
            if (!buttonPositions[i].IsInPosition())
            {
                return ThaumicFieldType.None;
            }
        }

        return fieldType;
    }
}

public class LensSymbolThaumicFieldHandler : MonoBehaviour
{
    [SerializeField] private ThaumicFieldPrefabs thaumicFieldPrefabs;
    [SerializeField] private Transform thaumicFieldContainer;

    private ThaumicFieldType currentFieldType;
    private Dictionary<ThaumicFieldType, ThaumicField> thaumicFields;

    [SerializeField] private ThaumicFieldMonitor[] fieldMonitors;

    private void OnEnable()
    {
        // Null on the first enable, since OnEnable runs before Start.
        if(thaumicFields != null)
        {
            foreach (ThaumicField thaumicField in thaumicFields.Values)
            {
                thaumicField.gameObject.SetActive(false);
            }
            currentFieldType = ThaumicFieldType.None;
        }
    }

    private void Start()
    {
        thaumicFields = new Dictionary<ThaumicFieldType, ThaumicField>();
        for (int i = 0; i < thaumicFieldPrefabs.thaumicFieldPrefabs.Length; i++)
        {
            ThaumicField thaumicField = Instantiate(thaumicFieldPrefabs.thaumicFieldPrefabs[i].prefab, thaumicFieldContainer);
            // Two prefab entries with the same type make Add throw.
            thaumicFields.Add(thaumicFieldPrefabs.thaumicFieldPrefabs[i].thaumicFieldType, thaumicField);

            thaumicField.SetIntensity(1f);
            thaumicField.gameObject.SetActive(false);
        }
    }

    private void Update()
    {
        UpdateFieldType(GetCurrentField());
    }

    private ThaumicFieldType GetCurrentField()
    {
        // Order matters: when several monitors match, the earliest one wins.
        for (int i = 0; i < fieldMonitors.Length; i++)
        {
            ThaumicFieldType fieldType = fieldMonitors[i].GetField();
            if (fieldType != ThaumicFieldType.None)
            {
                return fieldType;
            }
        }

        return ThaumicFieldType.None;
    }

    private void UpdateFieldType(ThaumicFieldType fieldType)
    {
        if (currentFieldType != fieldType)
        {
            if (currentFieldType != ThaumicFieldType.None)
            {
                // The previous field is only stopped here, not deactivated.
                thaumicFields[currentFieldType].Stop();
            }

            currentFieldType = fieldType;

            if(currentFieldType != ThaumicFieldType.None)
            {
                // A type with no prefab entry makes this lookup throw.
                thaumicFields[currentFieldType].gameObject.SetActive(true);
                thaumicFields[currentFieldType].Play();
            }
        }
    }
}

/*
 * Holds per-inspect-type text entries for a region of an item and returns the first entry whose
 * type, optional trigger and optional weather condition all match.
 */
using UnityEngine;

[System.Serializable]
public class InspectionData
{
    public InspectTypeData inspectType;
    public UnityEngine.Localization.LocalizedString inspectText;
    public TriggerCheck triggerCheck;
    public bool weatherDependent;
    [NaughtyAttributes.ShowIf("weatherDependent")]
    [NaughtyAttributes.AllowNesting]
    public bool shouldBeRaining;
    public AudioClip sfx;
}

public class InspectionArea : MonoBehaviour
{
    public bool allowDefault = true;

    [SerializeField]
    InspectionData[] inspectionData;

    private void Awake()
    {

    }

    public void SetZPos(int index)
    {
        Vector3 pos = transform.localPosition;
        // Negated index as depth: index 3 gives z = -3.
        pos.z = -index;
        transform.localPosition = pos;
    }

    public InspectionData GetInspectionData(DaysData allVisits, InspectTypeData inspectType)
    {
        // Array order decides priority: an earlier matching entry hides any later one.
        for(int i=0; i<inspectionData.Length; i++)
        {
            if (PassesChecks(allVisits, inspectType, inspectionData[i]))
                return inspectionData[i];
        }

        return null;
    }

    private bool PassesChecks(DaysData allVisits, InspectTypeData inspectType, InspectionData inspectionData)
    {
        if (inspectionData.inspectType == inspectType)
        {
            // A missing trigger means no trigger gate; a weather-dependent entry matches only when
            // rain today equals shouldBeRaining.
            if (inspectionData.triggerCheck.trigger == null || inspectionData.triggerCheck.PassesCheck())
            {
                if (!inspectionData.weatherDependent || inspectionData.shouldBeRaining == allVisits.GetCurrentDay().IsRaining())
                {
                    return true;
                }
            }
        }

        return false;
    }
}

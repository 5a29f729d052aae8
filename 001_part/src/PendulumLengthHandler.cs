using UnityEngine;

/// <summary>
/// Sets the length of the pendant's string (and sets its other properties accordingly, like the lengths of the lines indicating it on the face label)
/// </summary>
public class PendulumLengthHandler : MonoBehaviour
{
    public Transform pendulumContainer;
    public Transform secondaryPendulumContainer;
    public RectTransform stringRT;
    public RectTransform labelStringRT;
    public Transform hook;
    public Transform stringLeft;
    public Transform stringRight;
    public GameObject stringKnot;
    public void UpdateKnotVisibility(PendantItemData itemData)
    {
        stringKnot.SetActive(itemData.requiresStringKnot);
    }
    public void SetLength(float length, float widthAtBase)
    {
        stringRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, length);
        labelStringRT.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, length * 0.6f);

        // do some math
        float a0 = 20f;
        float h1 = length;
        float a1 = widthAtBase * 0.5f;
        float o = a0 - a1;
        // calculate stellungswinkel in degrees!
        float s1 = 57.29578f * Mathf.Atan(o / h1);

        Vector3 v = Vector3.zero;
        v.z = s1;
        stringLeft.localEulerAngles = v;
        v.z = -s1;
        stringRight.localEulerAngles = v;
    }
}

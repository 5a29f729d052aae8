/*
 * Each frame sets this RectTransform to the viewer's anchored position doubled and negated; for
 * example, a viewer at (10, -5) gives (-20, 10).
 */
using Febucci.UI;
using UnityEngine;

public class ShapeSegmentPositionHandler : MonoBehaviour
{
    [SerializeField] private RectTransform viewerTranform;
    private RectTransform rt;

    void Awake()
    {
        rt = GetComponent<RectTransform>();
    }

    private void Update()
    {
        Vector3 offset = viewerTranform.anchoredPosition * 2;
        offset.x *= -1f;
        offset.y *= -1f;
        rt.anchoredPosition = offset;
    }
}

/*
 * Each frame, in edit mode too, places this object at a chosen corner of another RectTransform. An
 * offset is added, and both are scaled by that rectangle's world scale.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MyAnchor : MonoBehaviour
{
    public MyAnchorPos anchorPos;
    public Vector3 offset;
    public RectTransform anchor;

    Canvas canvas;

    void Start()
    {
        canvas = GetComponentInParent<Canvas>();
    }

    void Update()
    {
        Vector3 anchorOffset = Vector3.zero;
        // A value not listed leaves the offset at zero, which is the anchor's pivot. For example,
        // a 200×100 rect with a centred pivot and TopRight gives (100, 50) before scaling.
        switch(anchorPos)
        {
            case MyAnchorPos.TopLeft:
                anchorOffset = new Vector3(anchor.rect.xMin, anchor.rect.yMax);
            break;
            
            case MyAnchorPos.TopRight:
                anchorOffset = anchor.rect.max;
            break;

            case MyAnchorPos.BottomLeft:
                anchorOffset = anchor.rect.min;
            break;

            case MyAnchorPos.BottomRight:
                anchorOffset = new Vector3(anchor.rect.xMax, anchor.rect.yMin);
            break;
        }

        Vector3 myOffset = offset;
        myOffset.Scale(anchor.lossyScale);

        anchorOffset.Scale(anchor.lossyScale);

        // Rect corners are relative to the anchor's pivot, so scaling them by lossyScale and
        // adding the anchor's world position gives a world point.
        transform.position = anchor.position + anchorOffset + myOffset;
    }
}

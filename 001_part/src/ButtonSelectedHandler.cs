/*
 * Holds selection settings for a button: default and selected scale, arrow, arrow position, select
 * animation and target object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSelectedHandler : MonoBehaviour
{
    public float defaultScale = 1;
    public float selectedScale = 1.1f;
    public SelectedArrow arrow;
    public Transform arrowPosition;
    public EntryAnimBase onSelectAnim;
    public GameObject objectToScale;
    private int scaleID;
}

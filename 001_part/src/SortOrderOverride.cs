/*
 * Lifts a UI object above others by giving it its own Canvas with override sorting on the
 * DraggingLayer. It also adds a GraphicRaycaster so the object still gets pointer events. Both
 * components are added once and re-enabled on later calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class SortOrderOverride : MonoBehaviour
{
	GraphicRaycaster graphicRaycaster;
	Canvas sortOverrideCanvas;

	private void OnTransformParentChanged()
	{
		if (sortOverrideCanvas != null)
		{
			Canvas c = sortOverrideCanvas.transform.parent.GetComponentInParent<Canvas>();
			if (c != null) {
				sortOverrideCanvas.gameObject.layer = c.gameObject.layer;
			}
		}
	}

	public void DisplayOnTop()
    {
		if (sortOverrideCanvas == null) {
			sortOverrideCanvas = gameObject.AddComponent<Canvas>();
		} else {
			sortOverrideCanvas.enabled = true;
		}

		sortOverrideCanvas.overrideSorting = true;
		sortOverrideCanvas.sortingLayerName = "DraggingLayer";
		sortOverrideCanvas.sortingOrder = 1;

		if (graphicRaycaster == null) {
			graphicRaycaster = gameObject.AddComponent<GraphicRaycaster>();
		} else {
			graphicRaycaster.enabled = true;
		}
    }

	/// <summary>
	/// Only turns off override sorting; the canvas and raycaster stay.
	/// </summary>
	public void ResetSorting()
	{
		if (sortOverrideCanvas != null)
        {
			sortOverrideCanvas.overrideSorting = false;
		}
	}
}

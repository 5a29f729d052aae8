/*
 * Makes a CanvasGroup interactable only while its canvas type matches the active canvas, and keeps
 * the event system's selection inside this object's hierarchy while it is. On enable it subscribes
 * to canvas changes and checks the current canvas at once, and a match calls Enable, which
 * restores a selection. Update remembers the latest selection under this transform and pulls focus
 * back when it leaves.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CanvasGroupManager : MonoBehaviour
{
	[SerializeField]
	private bool updateWithActiveCanvas = true;

	[SerializeField]
	private bool preventDeselectingWhileActive = true;

	[SerializeField]
	private CanvasGroup canvasGroup;

	[SerializeField]
	private GameObject defaultSelectedObject;

	[SerializeField]
	private bool attemptToSelectNextAvailableObjectIfDefaultInactive;

	[ShowIf("updateWithActiveCanvas")]
	[SerializeField]
	private CanvasType canvasType;

	private GameObject lastSelectedObject;

	private bool temporarilyDisabled;

	private bool permanentlyDisabled;

	public bool isActive => canvasGroup.interactable;

	private void Awake()
	{
		if (defaultSelectedObject != null)
		{
			SelectObject(defaultSelectedObject);
		}
	}

	public GameObject GetDefaultObject()
	{
		return defaultSelectedObject;
	}

	public void SetDefaultObject(GameObject defaultObj)
	{
		defaultSelectedObject = defaultObj;
		// Clearing the remembered selection makes the next Enable fall through to the new default.
		lastSelectedObject = null;
	}

	private void OnEnable()
	{
		if (updateWithActiveCanvas)
		{
			ActiveCanvasHandler.onActiveCanvasChanged += new ActiveCanvasHandler.OnActiveCanvasChangedEvent(CheckCanvas);
			// Checking immediately sets the group correctly without waiting for the next canvas
			// change.
			CheckCanvas(ActiveCanvasHandler.activeCanvas);
		}
	}

	private void OnDisable()
	{
		if (updateWithActiveCanvas)
		{
			ActiveCanvasHandler.onActiveCanvasChanged -= new ActiveCanvasHandler.OnActiveCanvasChangedEvent(CheckCanvas);
		}
	}

	public void SetCanvasType(CanvasType _canvasType)
	{
		canvasType = _canvasType;
		CheckCanvas(ActiveCanvasHandler.activeCanvas);
	}

	public CanvasType GetCanvasType()
	{
		return canvasType;
	}

	private void SelectLastSelectedOrDefault()
	{
		// Order of preference is the last selection, then the default, then optionally any
		// Selectable; inactive objects are skipped.
		if (lastSelectedObject != null && lastSelectedObject.activeSelf)
		{
			SelectObject(lastSelectedObject);
		}
		else if (defaultSelectedObject != null && defaultSelectedObject.activeSelf)
		{
			SelectObject(defaultSelectedObject);
		}
		else if (attemptToSelectNextAvailableObjectIfDefaultInactive)
		{
			// This searches the whole scene for an active Selectable, so the result need not lie
			// under this object.
			Selectable selectable = Object.FindObjectOfType<Selectable>();
			if (selectable != null)
			{
				SelectObject(selectable.gameObject);
			}
		}
	}

	private void SelectObject(GameObject obj)
	{
		// Clearing first forces the select events to fire again even when obj is already selected.
		EventSystem.current.SetSelectedGameObject(null);
		EventSystem.current.SetSelectedGameObject(obj);
		lastSelectedObject = obj;
	}

	private void CheckCanvas(CanvasType activeCanvas)
	{
		// While temporarily disabled, canvas changes are ignored, and only a direct Enable call
		// lifts that state.
		if (!temporarilyDisabled && updateWithActiveCanvas)
		{
			if (canvasType == activeCanvas)
			{
				Enable();
				return;
			}
			Disable();
		}
	}

	public void Enable()
	{
		// The permanent flag wins, so Enable does nothing and temporarilyDisabled also stays set.
		if (!permanentlyDisabled)
		{
			temporarilyDisabled = false;
			canvasGroup.interactable = true;
			SelectLastSelectedOrDefault();
		}
	}

	public void Disable()
	{
		canvasGroup.interactable = false;
	}

	public void DisableUntilFurtherNotice()
	{
		Disable();
		temporarilyDisabled = true;
	}

	public void DisablePermanently()
	{
		Disable();
		permanentlyDisabled = true;
	}

	private void Update()
	{
		if (permanentlyDisabled || temporarilyDisabled)
		{
			return;
		}
		GameObject currentSelectedGameObject = EventSystem.current.currentSelectedGameObject;
		// Focus is restored when nothing is selected or the selection lies outside this hierarchy.
		if (preventDeselectingWhileActive && canvasGroup.interactable && (currentSelectedGameObject == null || !currentSelectedGameObject.transform.IsChildOf(base.transform)))
		{
			SelectLastSelectedOrDefault();
		}
		// This uses the selection read before any reselect above and records only objects under
		// this transform.
		if (currentSelectedGameObject != null && lastSelectedObject != currentSelectedGameObject && currentSelectedGameObject.transform.IsChildOf(base.transform))
		{
			lastSelectedObject = currentSelectedGameObject;
		}
	}
}

/*
 * Shows a single tooltip panel driven by TooltipMessage events from EventBus and keeps the
 * messages as a stack whose last entry is the one displayed. An add message is inserted before the
 * first entry whose transform lies under the new message's transform, and is appended otherwise. A
 * remove message drops the first entry with the same transform, then shows the new last entry or
 * animates the panel out. The displayed text joins each ShowTooltipEvent's tooltip with two
 * spaces.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class GameplayTooltipHandler : MonoBehaviour
{
	[SerializeField]
	private GameObject tooltipObj;
	[SerializeField]
	private AnimationGroup tooltipAnims;
	[SerializeField]
	private TextMeshProUGUI text_Tooltips;

	private List<TooltipMessage> tooltipMessages;

	private void Awake()
	{
		tooltipAnims.GoToStart();
		tooltipObj.SetActive(false);
		text_Tooltips.text = "";
	}

	private void OnEnable()
	{
		EventBus.Subscribe<TooltipMessage>(HandleTooltipMessage);
	}

	private void OnDisable()
	{
		EventBus.Unsubscribe<TooltipMessage>(HandleTooltipMessage);
	}

	private void HandleTooltipMessage(TooltipMessage tooltipMessage)
	{
		if (tooltipMessage.remove)
		{
			RemoveTooltip(tooltipMessage.transform);
		}
		else
		{
			AddTooltip(tooltipMessage);
		}
	}

	private string GetString(TooltipGroup tooltipGroup)
	{
		string str = "";

		for (int i = 0; i < tooltipGroup.tooltips.Count; i++)
		{
			// The separator is added only once str holds visible text, so blank leading tooltips
			// never produce leading spaces.
			if (!string.IsNullOrWhiteSpace(str))
			{
				str += "  ";
			}

			str += tooltipGroup.tooltips[i].GetTooltip();
		}

		return str;
	}

	public void AddTooltip(TooltipMessage tooltipMessage)
    {
        // On any control scheme other than gamepad, add messages are ignored after day index 0.
        // Remove messages are still handled.
        if (InputManager.currentControlScheme != ControlScheme.gamepadScheme && PlayerData.currentSave.currentDayIndex > 0)
        {
	        return;
        }

        if (tooltipMessages == null)
        {
	        tooltipMessages = new List<TooltipMessage>();
        }

        bool hasParentTooltip = false;

        for (int i = 0; i < tooltipMessages.Count; i++)
        {
	        // IsChildOf is also true for the same transform. Re-adding a transform that is already
	        // listed therefore inserts the new entry before the old one, and the older entry stays
	        // on top.
	        if (tooltipMessages[i].transform.IsChildOf(tooltipMessage.transform))
            {
	            tooltipMessages.Insert(i, tooltipMessage);
	            hasParentTooltip = true;

	            break;
			}
        }

        if (!hasParentTooltip)
        {
	        tooltipMessages.Add(tooltipMessage);
		}

        ShowTopmostTooltip();
    }

    /// <summary>
    /// Assumes the list is non-empty; AddTooltip has just added an entry and RemoveTooltip checks
    /// Count first.
    /// </summary>
    private void ShowTopmostTooltip()
    {
	    UpdateTooltip(tooltipMessages[tooltipMessages.Count - 1].tooltipGroup);
    }

    /// <summary>
    /// If the transform is not listed, nothing is removed, but the panel is still refreshed, or
    /// animated out when the list is empty.
    /// </summary>
    public void RemoveTooltip(Transform tooltipTransform)
    {
	    if (tooltipMessages == null)
	    {
		    return;
	    }

	    for (int i = 0; i < tooltipMessages.Count; i++)
	    {
		    if (tooltipMessages[i].transform == tooltipTransform)
		    {
			    tooltipMessages.RemoveAt(i);
			    break;
		    }
	    }

	    if (tooltipMessages.Count > 0)
	    {
		    ShowTopmostTooltip();
	    }
	    else
	    {
		    // tooltipObj stays active here; only the out animation hides the panel.
		    tooltipAnims.AnimateOut();
		}
    }

	private void UpdateTooltip(TooltipGroup tooltipGroup)
	{
		string str = GetString(tooltipGroup);

		text_Tooltips.text = str;

		tooltipObj.SetActive(true);
		tooltipAnims.AnimateIn();
	}
}

/// <summary>
/// Event payload. RemoveTooltip matches by transform only, so tooltipGroup is read only for add
/// messages.
/// </summary>
public class TooltipMessage
{
	public TooltipGroup tooltipGroup;
	public Transform transform;
	public bool remove;

	public TooltipMessage(TooltipGroup tooltipGroup, Transform transform, bool remove)
	{
		this.tooltipGroup = tooltipGroup;
		this.transform = transform;
		this.remove = remove;
	}
}

/// <summary>
/// Serializable so that Unity can store a TooltipGroup held in a serialized field.
/// </summary>
[System.Serializable]
public class TooltipGroup
{
	public List<ShowTooltipEvent> tooltips;

	public TooltipGroup(List<ShowTooltipEvent> tooltips)
	{
		this.tooltips = tooltips;
	}
}

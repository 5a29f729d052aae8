/*
 * Localises a phrase, optionally substituting part of it with another localised phrase or a
 * literal string. A collection chooses its Epic entry, or else its first entry. SwitchableSetting
 * cycles an integer value with left and right buttons or sets it directly through option buttons.
 * On each change it shows that value's phrase, highlights the matching option image, and raises
 * onValueChanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

using TMPro;
using NormeRio.Localization;
using System;

[System.Serializable]
public class PlatformSpecificPhraseWithReplacement
{
	public BuildType platform;
	public string phrase;
	public string toReplace;
	public string replacementPhrase;
	public string replacementString;
	public string GetLocalisedString()
	{
		// When toReplace is set, it is replaced by the localised replacementPhrase, or by the
		// literal replacementString if replacementPhrase is blank.
		if (!String.IsNullOrWhiteSpace(toReplace))
		{
			return LocalizationService.GetPhraseTranslation(phrase).Replace(toReplace, String.IsNullOrWhiteSpace(replacementPhrase) ? replacementString : LocalizationService.GetPhraseTranslation(replacementPhrase));
		}
		else
		{
			return LocalizationService.GetPhraseTranslation(phrase);
		}
	}
}

[System.Serializable]
public class PlatformSpecificPhraseCollection
{
	public PlatformSpecificPhraseWithReplacement[] phrases;
	public string GetLocalisedString()
	{
		// The first Epic entry wins; otherwise index 0 is used, which throws on an empty array.
		for (int i = 0; i < phrases.Length; i++)
		{
			if (phrases[i].platform == BuildType.Epic)
			{
				return phrases[i].GetLocalisedString();
			}
		}
		return phrases[0].GetLocalisedString();
	}
}

public class SwitchableSetting : MonoBehaviour
{
	[SerializeField]
	private int totalPossibleValues;

	public PlatformSpecificPhraseCollection[] phrases;
	public delegate void OnValueChanged(int val);
	public event OnValueChanged onValueChanged;
	public Image[] options;

	public Color colorSelected;
	public Color colorNotSelected;

	public Button button_Left;
	public Button button_Right;

	public Button[] optionButtons;

	public TextMeshProUGUI text_Display;

	private UnityAction[] optionActions;

	public int value
	{
		get;
		private set;
	}

	private void OnEnable()
	{
		button_Left.onClick.AddListener(OnClickLeft);
		button_Right.onClick.AddListener(OnClickRight);
		optionActions = new UnityAction[optionButtons.Length];
		for (int i = 0; i < optionButtons.Length; i++)
		{
			// Copying i gives each closure its own index; capturing i directly would leave every
			// button seeing the loop's final value.
			int index = i;
			optionActions[i] = delegate
			{
				UpdateValue(index);
			};
			optionButtons[i].onClick.AddListener(optionActions[i]);
		}
	}

	private void OnDisable()
	{
		button_Left.onClick.RemoveListener(OnClickLeft);
		button_Right.onClick.RemoveListener(OnClickRight);
		// The stored delegates are needed to remove exactly the listeners that were added.
		if (optionActions == null)
			return;
		for (int i = 0; i < optionButtons.Length && i < optionActions.Length; i++)
		{
			optionButtons[i].onClick.RemoveListener(optionActions[i]);
		}
		optionActions = null;
	}

	private void Start()
	{
		UpdateDisplay();
	}

	/// <summary>
	/// No range check is made here, so newValue must index both phrases and options.
	/// </summary>
	public void UpdateValue(int newValue)
	{
		value = newValue;

		UpdateDisplay();

		if (onValueChanged != null)
		{
			onValueChanged(value);
		}
	}

	void OnClickRight()
	{
		// Wraps at the end. With 3 values, 2 goes to 3 and then back to 0.
		value++;

		if (value >= totalPossibleValues)
		{
			value = 0;
		}

		UpdateValue(value);
	}

	void OnClickLeft()
	{
		// Wraps at the start. With 3 values, 0 goes to -1 and then to 2.
		value--;

		if (value < 0)
		{
			value = totalPossibleValues - 1;
		}

		UpdateValue(value);
	}

	void UpdateDisplay()
	{
		// phrases and options are indexed by value, so each needs an entry for every possible
		// value.
		text_Display.text = phrases[value].GetLocalisedString();

		for (int i = 0; i < options.Length; i++)
		{
			options[i].color = colorNotSelected;
		}

		options[value].color = colorSelected;
	}
}

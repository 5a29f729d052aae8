/*
 * Picks main theme tracks in shuffled passes. Every theme starts in the first list, and each pick
 * moves the chosen theme to the other list. When only one theme remains, it is played in place and
 * drawing switches to the other list. Each chosen theme then supplies one of its own variant
 * clips.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class MusicTrackWithVariants
{
	public AudioClip[] clips;
}

public class MainThemeManager
{
	List<MainThemeVariantManager> mainThemeRotation1;
	List<MainThemeVariantManager> mainThemeRotation2;
	int currentRotation = 1;

	public MainThemeManager(MusicTrackWithVariants[] mainThemes)
	{
		currentRotation = 1;

		mainThemeRotation1 = new List<MainThemeVariantManager>();
		mainThemeRotation2 = new List<MainThemeVariantManager>();

		for (int i = 0; i < mainThemes.Length; i++)
		{
			mainThemeRotation1.Add(new MainThemeVariantManager(mainThemes[i].clips));
		}
	}

	/// <summary>
	/// Needs at least one theme, because indexing an empty list throws.
	/// </summary>
	public AudioClip GetMainTheme()
	{
		if (currentRotation == 1)
		{
			MainThemeVariantManager theme = mainThemeRotation1[Random.Range(0, mainThemeRotation1.Count)];

			if (mainThemeRotation1.Count == 1) {
				if (mainThemeRotation2.Count > 0) currentRotation = 2;
			} else {
				mainThemeRotation1.Remove(theme);
				mainThemeRotation2.Add(theme);
			}

			return theme.GetClip();
		}
		else
        {
			MainThemeVariantManager theme = mainThemeRotation2[Random.Range(0, mainThemeRotation2.Count)];

			if (mainThemeRotation2.Count == 1) {
				currentRotation = 1;
			} else {
				mainThemeRotation2.Remove(theme);
				mainThemeRotation1.Add(theme);
			}

			return theme.GetClip();
		}
	}
}

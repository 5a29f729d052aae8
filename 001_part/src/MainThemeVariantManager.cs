/*
 * Cycles through one theme's clips so that every clip plays once, in random order, before any
 * repeats. Picked clips move to the other list, and the direction flips when the source list
 * empties. From day index 15 onward, a specific museum clip is swapped for its vocal alternative,
 * but only in the returned value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MainThemeVariantManager
{
	List<AudioClip> clipRotation1;
	List<AudioClip> clipRotation2;
	int currentRotation = 1;

	public MainThemeVariantManager(AudioClip[] clips)
	{
		currentRotation = 1;

		clipRotation1 = new List<AudioClip>();
		clipRotation2 = new List<AudioClip>();

		for (int i = 0; i < clips.Length; i++)
		{
			clipRotation1.Add(clips[i]);
		}
	}

	public AudioClip GetClip()
	{
		if (currentRotation == 1)
		{
			AudioClip clip = clipRotation1[Random.Range(0, clipRotation1.Count)];

			clipRotation1.Remove(clip);
			clipRotation2.Add(clip);

			if (clipRotation1.Count == 0)
			{
				currentRotation = 2;
			}

			// The rotation lists keep the original clip, so the swap is checked again on every
			// draw.
			if (clip == SoundManager.Instance.sfx.music_MuseumOfHistory && PlayerData.currentSave.currentDayIndex >= 15)
			{
				clip = SoundManager.Instance.sfx.music_MuseumOfHistoryVocalAlt;
			}

			return clip;
		}
		else
		{
			AudioClip clip = clipRotation2[Random.Range(0, clipRotation2.Count)];

			clipRotation2.Remove(clip);
			clipRotation1.Add(clip);

			if (clipRotation2.Count == 0)
			{
				currentRotation = 1;
			}

			if (clip == SoundManager.Instance.sfx.music_MuseumOfHistory && PlayerData.currentSave.currentDayIndex >= 15)
			{
				clip = SoundManager.Instance.sfx.music_MuseumOfHistoryVocalAlt;
			}

			return clip;
		}
	}
}

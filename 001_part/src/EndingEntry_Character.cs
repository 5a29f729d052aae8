/*
 * Sets up one character entry of an ending with the character's full name, the entry text and a
 * Spine skeleton with its skin and animations.
 */
using Spine.Unity;
using TMPro;
using UnityEngine;

public class EndingEntry_Character : MonoBehaviour
{
	public void Init(CharacterData characterData, string txt, string altSkin, bool flipped)
	{
		this.text_Name.text = characterData.fullNameBypassHidden;
		this.text_Entry.text = txt;
		// altSkin replaces only the skin when it is not blank; for example, spineID "abc" with
		// altSkin "def" gives skin "skin_def" but animation "pose_abc".
		string skinName = characterData.spineID;
		if (!string.IsNullOrWhiteSpace(altSkin))
		{
			skinName = altSkin;
		}
		this.skeletonGraphic.Skeleton.SetSkin("skin_" + skinName);
		this.skeletonGraphic.Skeleton.SetSlotsToSetupPose();
		this.skeletonGraphic.AnimationState.SetAnimation(0, "pose_" + characterData.spineID, false);
		// Tracks 0, 1 and 3 run at the same time: the one-shot pose, a looping idle and a looping
		// normal emotion.
		this.skeletonGraphic.AnimationState.SetAnimation(1, "idle", true);
		this.skeletonGraphic.AnimationState.SetAnimation(3, "emotion_normal", true);
	}

	public TextMeshProUGUI text_Name;

	public TextMeshProUGUI text_Entry;

	public SkeletonGraphic skeletonGraphic;

	public Transform[] toFlip;
}

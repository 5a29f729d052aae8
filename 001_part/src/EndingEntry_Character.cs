using Spine.Unity;
using TMPro;
using UnityEngine;

// Token: 0x02000317 RID: 791
public class EndingEntry_Character : MonoBehaviour
{
	// Token: 0x06001D84 RID: 7556 RVA: 0x000D8A67 File Offset: 0x000D6C67
	public void Init(CharacterData characterData, string txt, string altSkin, bool flipped)
	{
		// flipped and toFlip are not used here, so every entry is laid out the same way.
		this.text_Name.text = characterData.fullNameBypassHidden;
		this.text_Entry.text = txt;
		string skinName = characterData.spineID;
		// A blank or whitespace alternate skin falls back to the character's own spine ID.
		if (!string.IsNullOrWhiteSpace(altSkin))
		{
			skinName = altSkin;
		}
		this.skeletonGraphic.Skeleton.SetSkin("skin_" + skinName);
		// Slots are reset after the skin change so attachments from the previous skin do not
		// linger.
		this.skeletonGraphic.Skeleton.SetSlotsToSetupPose();
		// Track 0 holds a one-shot pose, track 1 the looping idle and track 3 the looping emotion;
		// they layer together.
		this.skeletonGraphic.AnimationState.SetAnimation(0, "pose_" + characterData.spineID, false);
		this.skeletonGraphic.AnimationState.SetAnimation(1, "idle", true);
		this.skeletonGraphic.AnimationState.SetAnimation(3, "emotion_normal", true);
	}

	// Token: 0x04001AA4 RID: 6820
	public TextMeshProUGUI text_Name;

	// Token: 0x04001AA5 RID: 6821
	public TextMeshProUGUI text_Entry;

	public SkeletonGraphic skeletonGraphic;

	// Token: 0x04001AA6 RID: 6822
	public Transform[] toFlip;
}

using System;
using UnityEngine;
using UnityEngine.UI;

// Token: 0x0200031F RID: 799
public class Envelope : MonoBehaviour
{
	// Token: 0x06001DB3 RID: 7603 RVA: 0x000D9340 File Offset: 0x000D7540
	public void Init(EnvelopeData _envelopeData)
	{
		this.envelopeData = _envelopeData;
		// envelopeStyle is 1-based; style 1 reads envelopes[0], and a style of 0 throws.
		int num = this.envelopeData.envelopeStyle - 1;
		this.image_Middle.sprite = this.envelopeStyleData.envelopes[num].middle;
		this.image_Top.sprite = this.envelopeStyleData.envelopes[num].top1;
	}

	// Token: 0x06001DB4 RID: 7604 RVA: 0x000D93A4 File Offset: 0x000D75A4
	public void Open()
	{
		base.gameObject.SetActive(false);
		this.anim = global::UnityEngine.Object.Instantiate<GameObject>(this.envelopeAnimPrefab, base.transform.position, base.transform.rotation);
		Vector3 position = this.anim.transform.position;
		// The opening animation is pushed to z = -8 to sit in front of the desk items.
		position.z = -8f;
		this.anim.transform.position = position;
		LetterOpenAnim component = this.anim.GetComponent<LetterOpenAnim>();
		component.Open(this.envelopeData.envelopeStyle, this.envelopeData.letter);
		component.onAnimComplete += this.OnAnimCompleted;
		// Falls back to a scene-wide search when the envelope is not under a Desk; if neither
		// finds one, desk is null and the next line throws.
		Desk desk = base.GetComponentInParent<Desk>();
		if (desk == null)
		{
			desk = global::UnityEngine.Object.FindObjectOfType<Desk>();
		}
		// The burst sound plays only when this envelope alone covers the token requirement and the
		// timer is not already ready.
		if (this.envelopeData.exploreTokensToEarn >= desk.exploreTimer.tokensRequired && !desk.exploreTimer.IsReady())
		{
			SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.earnExploreBurst, 1f, false);
		}
		desk.exploreTimer.EarnTokens(this.envelopeData.exploreTokensToEarn, base.transform.position, true);
	}

	// Token: 0x06001DB5 RID: 7605 RVA: 0x000D94D4 File Offset: 0x000D76D4
	private void OnAnimCompleted(Vector3 globalEndPos)
	{
		// The envelope is recorded as used up before the letter is recorded as collected and
		// spawned where the animation ended.
		PlayerData.instance.OnItemUsedUp(base.GetComponent<DeskItem>().GetItemID());
		PlayerData.instance.OnItemCollected(this.envelopeData.letter.itemID);
		// z is reset to 0 so the spawned letter lies on the desk plane instead of the animation's
		// -8.
		globalEndPos.z = 0f;
		DeskItem component = UnityEngine.Object.Instantiate<GameObject>(this.envelopeData.letter.itemPrefab, globalEndPos, base.transform.rotation, base.transform.parent).GetComponent<DeskItem>();
		component.SetItemData(this.envelopeData.letter);
		component.Ready();
		this.anim.SetActive(false);
	}

	// Token: 0x04001AE2 RID: 6882
	public GameObject envelopeAnimPrefab;

	// Token: 0x04001AE3 RID: 6883
	private GameObject anim;

	// Token: 0x04001AE4 RID: 6884
	public Image image_Middle;

	// Token: 0x04001AE5 RID: 6885
	public Image image_Top;

	// Token: 0x04001AE6 RID: 6886
	public EnvelopeStyles envelopeStyleData;

	// Token: 0x04001AE7 RID: 6887
	private EnvelopeData envelopeData;
}

/*
 * An envelope on the desk. Init picks its sprites from a style table. Open hides it, spawns an
 * opening animation in its place and grants explore tokens to the desk's timer. When the animation
 * reports completion, the envelope's item record is swapped for the letter's, and the letter item
 * is spawned where the animation ended.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Envelope : MonoBehaviour
{
	public void Init(EnvelopeData _envelopeData)
	{
		this.envelopeData = _envelopeData;
		// envelopeStyle is 1-based: style 1 reads envelopes[0], so 0 or a value above the table's
		// length is out of range.
		int styleIndex = this.envelopeData.envelopeStyle - 1;
		this.image_Middle.sprite = this.envelopeStyleData.envelopes[styleIndex].middle;
		this.image_Top.sprite = this.envelopeStyleData.envelopes[styleIndex].top1;
	}

	public void Open()
	{
		base.gameObject.SetActive(false);
		this.anim = global::UnityEngine.Object.Instantiate<GameObject>(this.envelopeAnimPrefab, base.transform.position, base.transform.rotation);
		Vector3 position = this.anim.transform.position;
		// The animation copy is placed at z -8, while the letter is later spawned at z 0.
		position.z = -8f;
		this.anim.transform.position = position;
		LetterOpenAnim letterOpenAnim = this.anim.GetComponent<LetterOpenAnim>();
		letterOpenAnim.Open(this.envelopeData.envelopeStyle, this.envelopeData.letter);
		letterOpenAnim.onAnimComplete += this.OnAnimCompleted;
		// The desk is looked up among the parents first, then anywhere in the scene; Open needs
		// one to exist.
		Desk desk = base.GetComponentInParent<Desk>();
		if (desk == null)
		{
			desk = global::UnityEngine.Object.FindObjectOfType<Desk>();
		}
		// The burst sound plays only when this envelope's tokens alone reach the required amount
		// and the timer is not already ready; the tokens are earned either way.
		if (this.envelopeData.exploreTokensToEarn >= desk.exploreTimer.tokensRequired && !desk.exploreTimer.IsReady())
		{
			SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.earnExploreBurst, 1f, false);
		}
		desk.exploreTimer.EarnTokens(this.envelopeData.exploreTokensToEarn, base.transform.position, true);
	}

	private void OnAnimCompleted(Vector3 globalEndPos)
	{
		// The records are updated before the letter object exists: the envelope is marked used up
		// and the letter collected.
		PlayerData.instance.OnItemUsedUp(base.GetComponent<DeskItem>().GetItemID());
		PlayerData.instance.OnItemCollected(this.envelopeData.letter.itemID);
		globalEndPos.z = 0f;
		// The letter becomes a sibling of the envelope with its rotation, at the animation's end
		// point flattened to z 0.
		DeskItem letterItem = UnityEngine.Object.Instantiate<GameObject>(this.envelopeData.letter.itemPrefab, globalEndPos, base.transform.rotation, base.transform.parent).GetComponent<DeskItem>();
		letterItem.SetItemData(this.envelopeData.letter);
		letterItem.Ready();
		// The animation object is deactivated, not destroyed.
		this.anim.SetActive(false);
	}

	public GameObject envelopeAnimPrefab;

	private GameObject anim;

	public Image image_Middle;

	public Image image_Top;

	public EnvelopeStyles envelopeStyleData;

	private EnvelopeData envelopeData;
}

/*
 * Loops a spider through idle on track 0, a random wait of 10 to 60 seconds, and then one random
 * animation from anims. It returns to idle when that animation completes. MixDuration 0 switches
 * animations without blending.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;

public class SpiderAnimationHandler : MonoBehaviour
{
	[SerializeField] SkeletonGraphic skeletonGraphic;
	[Spine.Unity.SpineAnimation]
	[SerializeField] string anim_Idle;
	[Spine.Unity.SpineAnimation]
	[SerializeField] string[] anims;

	private void Start() {
		WaitToPlayNextAnim();
	}

	void WaitToPlayNextAnim() {
		skeletonGraphic.AnimationState.SetAnimation(0, anim_Idle, true).MixDuration = 0f;
		StartCoroutine(WaitRandom());
	}

	IEnumerator WaitRandom() {
		yield return new WaitForSeconds(Random.Range(10f, 60f));
		PlayRandomAnim();
	}

	void PlayRandomAnim() {
		if (skeletonGraphic == null) {
			skeletonGraphic = GetComponent<SkeletonGraphic>();
		}

		TrackEntry anim = skeletonGraphic.AnimationState.SetAnimation(0, anims[Random.Range(0, anims.Length)], false);
		anim.MixDuration = 0f;
		anim.Complete += OnComplete;
	}

	void OnComplete(TrackEntry anim) {
		// Detaches from the finished entry before restarting the cycle of idle and wait.
		anim.Complete -= OnComplete;
		WaitToPlayNextAnim();
	}
}

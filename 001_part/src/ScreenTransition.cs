/*
 * Runs a screen transition. It animates in on Start, while AnimateOut plays a separate out
 * animation and blows out active candles. The listed objects are shown during each animation, but
 * they are hidden again only after animating in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenTransition : MonoBehaviour
{
	[SerializeField] Graphic[] raycastTargetsToSetOnOutButNotOnIn;
	[SerializeField] AnimationGroup anims;
	[SerializeField] AnimationGroup animsOut;
	[SerializeField] GameObject[] objectsToSetInactive;
	[SerializeField] Candle[] candles;

	private void Start() {
		AnimateIn();
	}

	public void AnimateIn() {
		for (int i = 0; i < raycastTargetsToSetOnOutButNotOnIn.Length; i++) {
			raycastTargetsToSetOnOutButNotOnIn[i].raycastTarget = false;
		}

		Utilities.SetObjectsActive(objectsToSetInactive, true);
		anims.AnimateIn(OnAnimatedIn, false);
	}

	void OnAnimatedIn() {
		Utilities.SetObjectsActive(objectsToSetInactive, false);
	}

	public void AnimateOut(System.Action onComplete = null) {
		// Turning raycasts on lets these graphics catch pointer input during the out transition.
		for (int i = 0; i < raycastTargetsToSetOnOutButNotOnIn.Length; i++) {
			raycastTargetsToSetOnOutButNotOnIn[i].raycastTarget = true;
		}

		Utilities.SetObjectsActive(objectsToSetInactive, true);

		animsOut.AnimateOut(onComplete, false);

		for (int i = 0; i < candles.Length; i++)
		{
			if (candles[i].isActiveAndEnabled)
			{
				candles[i].BlowOut();
			}
		}
	}
}

/*
 * When the smoothed frame rate drops below 30 fps, turns off the effect camera and raw image and
 * moves the effect canvas to the UI layer; it is never turned back on.
 */
using UnityEngine;

public class EndingEffectToggler : MonoBehaviour
{
	private void Update()
	{
		if (this.disabled)
		{
			return;
		}
		if (1f / Time.smoothDeltaTime < 30f)
		{
			this.DisableEffect();
		}
	}

	private void DisableEffect()
	{
		this.disabled = true;
		this.effectCanvas.gameObject.layer = LayerMask.NameToLayer("UI");
		this.rawImage.SetActive(false);
		this.effectCamera.gameObject.SetActive(false);
	}

	public Camera effectCamera;

	public Canvas effectCanvas;

	public GameObject rawImage;

	private bool disabled;
}

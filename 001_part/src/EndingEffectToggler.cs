using UnityEngine;

// Token: 0x02000316 RID: 790
public class EndingEffectToggler : MonoBehaviour
{
	// Token: 0x06001D81 RID: 7553 RVA: 0x000D8A08 File Offset: 0x000D6C08
	private void Update()
	{
		if (this.disabled)
		{
			return;
		}
		// smoothDeltaTime is smoothed frame time; 1/0.04 = 25 fps is below 30 and turns the effect
		// off for good.
		if (1f / Time.smoothDeltaTime < 30f)
		{
			this.DisableEffect();
		}
	}

	// Token: 0x06001D82 RID: 7554 RVA: 0x000D8A2B File Offset: 0x000D6C2B
	private void DisableEffect()
	{
		// The flag makes this a one-way switch; the effect is never re-enabled.
		this.disabled = true;
		// Moving the canvas to the UI layer lets the main camera draw it once the effect camera is
		// off.
		this.effectCanvas.gameObject.layer = LayerMask.NameToLayer("UI");
		this.rawImage.SetActive(false);
		this.effectCamera.gameObject.SetActive(false);
	}

	// Token: 0x04001A9F RID: 6815
	public Camera effectCamera;

	// Token: 0x04001AA0 RID: 6816
	public Canvas effectCanvas;

	// Token: 0x04001AA1 RID: 6817
	public GameObject rawImage;

	// Token: 0x04001AA2 RID: 6818
	private bool disabled;
}

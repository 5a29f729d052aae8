/*
 * After other updates each frame, scales the RectTransform by the camera's ratio and narrows its
 * width by the unzoomed ratio, both from values captured in Awake.
 */
using UnityEngine;

public class CanvasSizeHandler : MonoBehaviour
{
	[SerializeField]
	private CameraSizeHandler cameraSizeHandler;

	private Vector2 defaultSize;

	private Vector3 defaultScale;

	private RectTransform rt;

	private void Awake()
	{
		rt = GetComponent<RectTransform>();
		defaultSize = rt.sizeDelta;
		defaultScale = rt.localScale;
	}

	private void LateUpdate()
	{
		float ratio = cameraSizeHandler.GetRatio();
		rt.localScale = defaultScale * ratio;
		float unzoomedRatio = cameraSizeHandler.GetUnzoomedRatio();
		Vector2 sizeDelta = defaultSize;
		// For example, a default width of 1920 with an unzoomed ratio of 2 gives 960; the height
		// is left at its default.
		sizeDelta.x = defaultSize.x / unzoomedRatio;
		rt.sizeDelta = sizeDelta;
	}
}

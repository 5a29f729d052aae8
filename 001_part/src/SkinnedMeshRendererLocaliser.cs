/*
 * At Start, loads the localised sprite and puts its texture on the renderer's material as
 * _BaseMap.
 */
using UnityEngine;
using UnityEngine.Localization;

public class SkinnedMeshRendererLocaliser : MonoBehaviour
{
	[SerializeField] LocalizedSprite localisedSprite;

	void Start()
	{
        GetComponent<SkinnedMeshRenderer>().material.SetTexture("_BaseMap", localisedSprite.LoadAsset().texture);
	}
}

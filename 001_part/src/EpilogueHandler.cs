/*
 * Handles the final plant identification of the epilogue. The music stops, then the chosen
 * carnivorous plant gets a chomp 2 seconds later, while any other plant gets handcuffs shown on
 * the UI canvas. Both paths fade to black. End then stops the ambient sound, starts a new day,
 * saves and loads the Main scene.
 */
using System;
using UnityEngine;

public class EpilogueHandler : MonoBehaviour
{
	public void OnFinalPlantIdentified(PlantData plantData)
	{
		SoundManager.Instance.StopAllMusic(0.5f);
		SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.horrorStab, 0.5f, false);
		if (plantData == this.carnivorousTorren)
		{
			LeanTween.delayedCall(2f, this.PlayChomp);
			return;
		}
		SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.handcuffs, 1f, false);
		UnityEngine.Object.Instantiate<GameObject>(this.handcuffsPrefab, Vector3.zero, Quaternion.identity, this.UICanvas);
		LeanTween.delayedCall(2f, this.FadeOut);
	}

	private void PlayChomp()
	{
		SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.chomp, 1f, false);
		this.FadeOut();
	}

	private void FadeOut()
	{
		this.fadeToBlack.gameObject.SetActive(true);
		this.fadeToBlack.AnimateIn(this.End);
	}

	private void End()
	{
		SoundManager.Instance.StopAllAmbient(2f);
		// NewDay is called before both saves, so the saved data already reflects the new day.
		PlayerData.instance.NewDay();
		PlayerData.SaveUserData();
		PlayerData.Autosave();
		LoadingScreen.LoadScene("Main");
	}

	public PlantData carnivorousTorren;

	public SimpleEntryAnimFade fadeToBlack;

	public GameObject handcuffsPrefab;

	public RectTransform UICanvas;
}

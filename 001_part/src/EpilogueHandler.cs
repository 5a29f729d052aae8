using System;
using UnityEngine;

// Token: 0x02000320 RID: 800
public class EpilogueHandler : MonoBehaviour
{
	// Token: 0x06001DB7 RID: 7607 RVA: 0x000D8A62 File Offset: 0x000D6C62
	public void OnFinalPlantIdentified(PlantData plantData)
	{
		SoundManager.Instance.StopAllMusic(0.5f);
		SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.horrorStab, 0.5f, false);
		// Compared by reference against the assigned asset; any other plant takes the handcuffs
		// path.
		if (plantData == this.carnivorousTorren)
		{
			LeanTween.delayedCall(2f, new Action(this.PlayChomp));
			return;
		}
		SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.handcuffs, 1f, false);
		// Handcuffs are spawned at the canvas origin as a UI child.
		UnityEngine.Object.Instantiate<GameObject>(this.handcuffsPrefab, Vector3.zero, Quaternion.identity, this.UICanvas);
		LeanTween.delayedCall(2f, new Action(this.FadeOut));
	}

	// Token: 0x06001DB8 RID: 7608 RVA: 0x000D8B03 File Offset: 0x000D6D03
	private void PlayChomp()
	{
		SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.chomp, 1f, false);
		this.FadeOut();
	}

	// Token: 0x06001DB9 RID: 7609 RVA: 0x000D8B29 File Offset: 0x000D6D29
	private void FadeOut()
	{
		this.fadeToBlack.gameObject.SetActive(true);
		this.fadeToBlack.AnimateIn(new Action(this.End));
	}

	// Token: 0x06001DBA RID: 7610 RVA: 0x000D8B4F File Offset: 0x000D6D4F
	private void End()
	{
		SoundManager.Instance.StopAllAmbient(2f);
		// The day is advanced before both saves so the Main scene loads on the new day.
		PlayerData.instance.NewDay();
		PlayerData.SaveUserData();
		PlayerData.Autosave();
		LoadingScreen.LoadScene("Main");
	}

	// Token: 0x04001AE8 RID: 6888
	public PlantData carnivorousTorren;

	// Token: 0x04001AE9 RID: 6889
	public SimpleEntryAnimFade fadeToBlack;

	// Token: 0x04001AEA RID: 6890
	public GameObject handcuffsPrefab;

	// Token: 0x04001AEB RID: 6891
	public RectTransform UICanvas;
}

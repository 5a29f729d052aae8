/*
 * Shows or hides a cat object from two player triggers: kidnapped alone hides it, and kidnapped
 * plus returned shows it again. The saved state is checked on enable and on start, and live
 * trigger events add a flash, a purr sound and an achievement when the return happens.
 */
using UnityEngine;

public class CatHandler : MonoBehaviour
{
	[SerializeField]
	private GameObject catObj;

	[SerializeField]
	private Cat cat;

	[SerializeField]
	private Trigger trigger_CatKidnapped;

	[SerializeField]
	private Trigger trigger_CatReturned;

	[SerializeField]
	private FullScreenFlash screenFlasher;

	private void OnEnable()
	{
		PlayerData.onTriggerSet += OnTriggerSet;
		DoCatTriggerCheck();
	}

	private void OnDisable()
	{
		PlayerData.onTriggerSet -= OnTriggerSet;
	}

	private void Start()
	{
		DoCatTriggerCheck();
	}

	private void DoCatTriggerCheck()
	{
		if (trigger_CatKidnapped.IsSet())
		{
			if (trigger_CatReturned.IsSet())
			{
				ReturnCat(fromMapEvent: false);
			}
			else
			{
				HideCat();
			}
		}
	}

	private void OnTriggerSet(NamedTrigger trigger)
	{
		// A return only counts after a kidnapping, and fromMapEvent true plays the effects that
		// the startup check skips.
		if (trigger == trigger_CatReturned)
		{
			if (trigger_CatKidnapped.IsSet())
			{
				ReturnCat(fromMapEvent: true);
			}
		}
		else if (trigger == trigger_CatKidnapped)
		{
			HideCat();
		}
	}

	private void HideCat()
	{
		catObj.SetActive(value: false);
	}

	private void ReturnCat(bool fromMapEvent)
	{
		catObj.SetActive(value: true);
		if (fromMapEvent)
		{
			cat.SetPose(CatPose.Standing);
			screenFlasher.DoFlash(Color.white, 1f, 1f);
			SoundManager.PlaySingle(SoundManager.Instance.sfx.catPurr_CatReturned);
			AchievementHandler.AwardAchievement(AchievementHandler.achievementID_Catnapped);
		}
	}
}

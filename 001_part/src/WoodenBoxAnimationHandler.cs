/*
 * Drives a Spine box whose appear animation is scrubbed by a radial drag control: the wheel value
 * t maps linearly onto the paused appear track, and click and scrape sounds follow the motion. At
 * t of exactly 1 the box counts as out and shows either the item slot or the open button, plus
 * inspection. Placing the required item while the required triggers are set plays an unlock
 * animation, and its completion calls OpenDoor. While isClosed is false, wheel values only update
 * prevT. A saved trigger restores the keyed state in Awake.
 */
using System;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class WoodenBoxAnimationHandler : MonoBehaviour
{
	public DraggableButtonRadial radialButton;

	[SpineAnimation("", "", true, false)]
	public string appearAnim;

	[SpineAnimation("", "", true, false)]
	public string unlockAnim;

	[SpineSkin("", "", true, false, false)]
	public string withoutKeySkin;

	[SpineSkin("", "", true, false, false)]
	public string withKeySkin;

	[SpineSkin("", "", true, false, false)]
	public string noDoorSkin;

	[SerializeField]
	private NamedTrigger trigger_CupboardOpened;

	[SerializeField]
	private NonItemInspector inspector;

	[SerializeField]
	private TooltipHoverOver inspectTooltip;

	[SerializeField]
	private GameObject inspectArea;

	public Shelf shelf;

	public GameObject topPiece;

	public ItemSlot doorItemSlot;

	public ItemData requiredItem;

	public TriggerCheck[] requiredTriggers;

	public SimpleAnimation doorAnim;

	public GameObject doorAnimObj;

	public GameObject doorCamera;

	public GameObject doorCameraRenderTexture;

	public Button doorOpenButton;

	public Button doorCloseButton;

	[SerializeField]
	private SimpleAnimation wrongItemAnim;

	private SkeletonGraphic skeletonGraphic;

	/// <summary>
	/// Length of appearAnim in seconds, used to turn the wheel fraction t into track time.
	/// </summary>
	private float totalTime;

	/// <summary>
	/// Minimum change in t between wheel click sounds, so a full sweep from 0 to 1 gives about
	/// twenty clicks.
	/// </summary>
	private float playSFXPerT = 0.05f;

	private TrackEntry anim;

	private bool isOut;

	private bool keyInSlot;

	private float lastTSFX;

	/// <summary>
	/// Last wheel value received; used to detect the move into 0 or 1 and, through Update, to set
	/// the scrape volume.
	/// </summary>
	private float prevT;

	/// <summary>
	/// prevT as it was at the previous Update, so the per-frame change in t drives the scrape
	/// volume.
	/// </summary>
	private float lastTForVolumeSetting;

	[SerializeField]
	private Transform[] toFollowTopBone;

	private Bone topBone;

	/// <summary>
	/// Non-null only between the first value change of a drag and the release of the wheel.
	/// </summary>
	private AmbientLoopSource dragLoop;

	private bool isClosed = true;

	private void Awake()
	{
		skeletonGraphic = GetComponent<SkeletonGraphic>();
		totalTime = skeletonGraphic.GetAnimationTime(appearAnim);
		// TimeScale 0 freezes the track, so only the TrackTime set by the wheel moves the box.
		anim = skeletonGraphic.AnimationState.SetAnimation(0, appearAnim, loop: false);
		anim.TimeScale = 0f;
		doorItemSlot.gameObject.SetActive(false);
		doorAnimObj.SetActive(false);
		doorCamera.SetActive(false);
		doorCameraRenderTexture.SetActive(false);
		topPiece.SetActive(false);
		shelf.gameObject.SetActive(false);
		inspectArea.SetActive(false);
		inspector.enabled = false;
		inspectTooltip.enabled = false;
		doorCloseButton.gameObject.SetActive(false);
		doorOpenButton.gameObject.SetActive(false);
		topBone = skeletonGraphic.Skeleton.FindBone("Lid");
		// The box was already unlocked earlier: pose the skeleton at the end of the unlock
		// animation, then clear the tracks and rebuild a paused appear track at its start. The box
		// then shows the key but stays retracted, and keyInSlot makes t = 1 show the open button
		// instead of the slot.
		if (trigger_CupboardOpened.IsSet())
		{
			skeletonGraphic.Skeleton.SetSkin(withKeySkin);
			skeletonGraphic.Skeleton.SetSlotsToSetupPose();
			keyInSlot = true;
			skeletonGraphic.AnimationState.SetAnimation(1, unlockAnim, loop: false).GoToEnd();
			skeletonGraphic.AnimationState.Apply(skeletonGraphic.Skeleton);
			skeletonGraphic.AnimationState.ClearTracks();
			anim = skeletonGraphic.AnimationState.SetAnimation(0, appearAnim, loop: false);
			anim.TimeScale = 0f;
			anim.GoToStart();
		}
	}

	private void OnEnable()
	{
		doorItemSlot.onAddedItem += OnAddedItemToSlot;
		radialButton.onValueChange += OnButtonValueChange;
		radialButton.onStopDragging += OnReleaseWheel;
		doorCloseButton.onClick.AddListener(OnClickedDoorClose);
		doorOpenButton.onClick.AddListener(OnClickedDoorOpen);
	}

	private void OnDisable()
	{
		doorItemSlot.onAddedItem -= OnAddedItemToSlot;
		radialButton.onValueChange -= OnButtonValueChange;
		radialButton.onStopDragging -= OnReleaseWheel;
		doorCloseButton.onClick.RemoveListener(OnClickedDoorClose);
		doorOpenButton.onClick.RemoveListener(OnClickedDoorOpen);
	}

	private void Update()
	{
		// The bone's world transform is refreshed before WorldY is read; only the followers' local
		// Y is overwritten (scaled by 100), and X and Z are kept.
		topBone.UpdateWorldTransform();
		for (int i = 0; i < toFollowTopBone.Length; i++)
		{
			Vector3 localPosition = toFollowTopBone[i].localPosition;
			localPosition.y = topBone.WorldY * 100f;
			toFollowTopBone[i].localPosition = localPosition;
		}
		if (dragLoop != null)
		{
			// The target volume follows the per-frame change in t. For example, a change of 0.003
			// gives 0.6, and a change of 0.005 or more gives full volume. The lerp factor of
			// deltaTime*10 moves about 17% of the gap per frame at 60 fps.
			float tChange = Mathf.Abs(prevT - lastTForVolumeSetting);
			float volume = dragLoop.audioSource.volume;
			float targetVolume = Mathf.Clamp01(tChange * 200f);
			SoundManager.SetAmbientVolume(Mathf.Lerp(volume, targetVolume, Mathf.Clamp01(Time.deltaTime * 10f)), dragLoop);
			lastTForVolumeSetting = prevT;
		}
	}

	private void OnReleaseWheel(float t)
	{
		// Once unlocked, or past 0.8, the wheel tweens to its end, and below 0.2 it tweens to its
		// start. In between it stays where it was released, and the scrape fades out faster.
		if (!isClosed || t > 0.8f)
		{
			radialButton.TweenToEnd();
			SoundManager.StopSFXLoop(dragLoop, 0.5f);
		}
		else if (t < 0.2f)
		{
			radialButton.TweenToStart();
			SoundManager.StopSFXLoop(dragLoop, 0.5f);
		}
		else
		{
			SoundManager.StopSFXLoop(dragLoop, 0.2f);
		}
		dragLoop = null;
	}

	private void OnButtonValueChange(float t)
	{
		if (isClosed)
		{
			// For example, with totalTime 2 s and t 0.25 the track time is 0.5 s.
			float trackTime = totalTime * t;
			anim.TrackTime = trackTime;
			// A click plays whenever t has moved at least playSFXPerT in either direction since
			// the last click.
			if (t >= lastTSFX + playSFXPerT || t <= lastTSFX - playSFXPerT)
			{
				SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.cupboardWheelClicks, 0.4f, UnityEngine.Random.Range(0.6f, 0.7f));
				lastTSFX = t;
			}
			// Exact equality: the out state is reached only if the control reports exactly 1 at
			// its end.
			if (t == 1f)
			{
				isOut = true;
				if (!keyInSlot)
				{
					doorItemSlot.gameObject.SetActive(true);
				}
				else
				{
					doorOpenButton.gameObject.SetActive(true);
				}
				inspectArea.SetActive(true);
				inspector.enabled = true;
				inspectTooltip.enabled = true;
				// The end sound plays only on the move into 1, not on repeated reports of 1.
				if (prevT != 1f)
				{
					SoundManager.PlaySingle(SoundManager.Instance.sfx.secretCuboardEndMovementOpened);
				}
			}
			else
			{
				inspectArea.SetActive(false);
				inspector.enabled = false;
				inspectTooltip.enabled = false;
				doorItemSlot.gameObject.SetActive(false);
				// When the box leaves the fully-out state, all tracks are cleared and the appear
				// track is rebuilt at the current scrub position with no mix. This avoids blending
				// from any earlier pose.
				if (isOut)
				{
					isOut = false;
					skeletonGraphic.AnimationState.ClearTracks();
					anim = skeletonGraphic.AnimationState.SetAnimation(0, appearAnim, loop: false);
					anim.MixDuration = 0f;
					anim.TimeScale = 0f;
					anim.TrackTime = trackTime;
					doorOpenButton.gameObject.SetActive(false);
				}
				if (t == 0f && prevT != 0f)
				{
					SoundManager.PlaySingle(SoundManager.Instance.sfx.secretCuboardEndMovementClosed, 0.5f);
				}
			}
			// The scrape loop starts on the first value change of a drag and is given a random
			// point within the clip's length. Update then sets its volume from the wheel speed.
			if (dragLoop == null)
			{
				dragLoop = SoundManager.PlayAmbientSFXLoop(SoundManager.Instance.sfx.secretCuboardWindUpDownScrape, 0.2f, 0f, UnityEngine.Random.Range(0f, SoundManager.Instance.sfx.secretCuboardWindUpDownScrape.length));
			}
		}
		prevT = t;
	}

	private void OnAddedItemToSlot(bool addingFromStart)
	{
		// Success needs both the required item and all required triggers. Otherwise the wrong-item
		// animation plays in, then out, and the slot is emptied.
		if (doorItemSlot.currentItem.itemData == requiredItem && PlayerData.currentSave.TriggersSet(requiredTriggers))
		{
			skeletonGraphic.Skeleton.SetSkin(withKeySkin);
			skeletonGraphic.Skeleton.SetSlotsToSetupPose();
			// The completion handler chains to OpenDoor once the unlock animation finishes.
			skeletonGraphic.AnimationState.SetAnimation(1, unlockAnim, loop: false).Complete += OnUnlockAnimPlayed;
			doorItemSlot.currentItem.HideLargeLabel();
			doorItemSlot.gameObject.SetActive(value: false);
			PlayerData.currentSave.UseItem(doorItemSlot.currentItem.itemData.ID);
			// Setting isClosed to false stops wheel scrubbing. The trigger is stored so that Awake
			// restores this keyed state later.
			isClosed = false;
			keyInSlot = true;
			trigger_CupboardOpened.Set();
			SoundManager.PlaySingle(SoundManager.Instance.sfx.keyInSlot);
			SoundManager.PlaySingle(SoundManager.Instance.sfx.cupboardLockSuccess);
		}
		else
		{
			wrongItemAnim.AnimateIn(OnWrongAnimatedIn);
			SoundManager.PlaySingle(SoundManager.Instance.sfx.cupboardLockFail);
		}
	}

	private void OnWrongAnimatedIn()
	{
		wrongItemAnim.AnimateOut(RemoveItem);
	}

	private void RemoveItem()
	{
		doorItemSlot.Empty();
	}

	private void OnUnlockAnimPlayed(TrackEntry trackEntry)
	{
		// The handler is removed from the entry so it runs only once for it.
		trackEntry.Complete -= OnUnlockAnimPlayed;
		OpenDoor();
	}

	/// <summary>
	/// Swaps to the doorless skin, shows the interior objects and plays the door animation. The
	/// close button appears only after that animation, through OnDoorOpened. The achievement call
	/// runs on every open, including reopens from the button.
	/// </summary>
	private void OpenDoor()
	{
		skeletonGraphic.Skeleton.SetSkin(noDoorSkin);
		skeletonGraphic.Skeleton.SetSlotsToSetupPose();
		doorCamera.SetActive(value: true);
		doorCameraRenderTexture.SetActive(value: true);
		doorAnimObj.SetActive(value: true);
		topPiece.SetActive(value: true);
		shelf.gameObject.SetActive(true);
		doorOpenButton.gameObject.SetActive(value: false);
		doorAnim.AnimateIn(OnDoorOpened);
		shelf.SetDark(0f);
		SoundManager.PlaySingle(SoundManager.Instance.sfx.cupboardOpen);
		AchievementHandler.AwardAchievement(AchievementHandler.achievementID_BurningBlood);
	}

	private void OnDoorOpened()
	{
		doorCloseButton.gameObject.SetActive(true);
	}

	/// <summary>
	/// Undoes OpenDoor and restores the keyed skin. Setting isClosed back to true lets the wheel
	/// scrub the box again.
	/// </summary>
	private void OnDoorClosed()
	{
		shelf.SetDark(1f);
		doorOpenButton.gameObject.SetActive(true);
		doorAnimObj.SetActive(value: false);
		doorCamera.SetActive(value: false);
		doorCameraRenderTexture.SetActive(value: false);
		topPiece.SetActive(value: false);
		shelf.gameObject.SetActive(false);
		skeletonGraphic.Skeleton.SetSkin(withKeySkin);
		skeletonGraphic.Skeleton.SetSlotsToSetupPose();
		isClosed = true;
	}

	private void OnClickedDoorClose()
	{
		// The button is hidden at once, so it cannot be pressed again while the close animation
		// runs.
		doorCloseButton.gameObject.SetActive(false);
		doorAnim.AnimateOut(OnDoorClosed);
		SoundManager.PlaySingle(SoundManager.Instance.sfx.cupboardClose);
	}

	private void OnClickedDoorOpen()
	{
		isClosed = false;
		OpenDoor();
	}
}

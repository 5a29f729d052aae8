/*
 * Handles one portrait button in the bio list. Init stores the index, bio panel and data. For
 * unlocked characters it flips in the small portrait after a delay of 0.5 + 0.1 * index seconds,
 * so index 3 waits 0.8 s. Clicking an unlocked button pops its scale, loads the character into
 * CharacterBio and starts a brightness flash that ContinueBrightnessAnim eases back. Hovering only
 * scales the button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CharacterBioButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

	public AllCharacterVisits allVisits;
	public Sprite charLocked;
	public Image image_Character;
	public Button button;

	public ShaderPropertyAnimator brightnessAnimator;

	int index;

	float animTime = 0.5f;

	CharacterBio charBio;
	CharacterData charData;

	void Awake() {
		image_Character.sprite = charLocked;
	}

	public void Init(int i, CharacterBio bio, CharacterData data) {
		index = i;
		charBio = bio;
		charData = data;

		image_Character.sprite = charLocked;

		if (IsUnlocked()) {
			AnimateIn(0.5f + (i * 0.1f));
		}
	}

	/// <summary>
	/// The listener is added on enable and removed on disable so it is never registered twice.
	/// </summary>
	void OnEnable() {
		button.onClick.AddListener(OnClick);
	}

	void OnDisable() {
		button.onClick.RemoveListener(OnClick);
	}

	public void OnClick() {
		if (IsUnlocked()) {

			float scale = 1.03f;

			LeanTween.scale(gameObject, new Vector3(scale, scale, scale), 0.2f);

			charBio.LoadCharacter(index, charData);


			brightnessAnimator.SetValue(0.2f, 0.2f, ContinueBrightnessAnim);
			SoundManager.Instance.PlaySingle( SoundManager.Instance.sfx.charBiosWhoosh);
		}
	}

	/// <summary>
	/// Requires both the unlocked flag and at least one recorded visit.
	/// </summary>
	public bool IsUnlocked() {
		return charData.unlocked && allVisits.CharacterHasVisitedAtLeastOnce(charData);
	}

	void ContinueBrightnessAnim() {
		brightnessAnimator.SetValue(0.5f, 0, null);
		LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.5f);
	}


	void AnimateIn(float delay) {
		LeanTween.cancel(gameObject);

		LeanTween.rotate(image_Character.gameObject, new Vector3(-8, 90, 2), animTime * 0.5f).setDelay(delay).setOnComplete(ContinueAnim);
	}

	void ContinueAnim() {
		image_Character.sprite = charData.bioImage_Small;
		LeanTween.rotate(image_Character.gameObject, new Vector3(0, 0, 0), animTime * 0.5f);
	}

	public void OnPointerEnter(PointerEventData eventData) {
		float scale = 1.02f;

		LeanTween.scale(gameObject, new Vector3(scale, scale, scale), 0.1f);
	}

	public void OnPointerExit(PointerEventData eventData) {
		LeanTween.scale(gameObject, new Vector3(1, 1, 1), 0.5f);
	}
}

/*
 * Shows or hides the spider from the saved preference at Start, then follows the toggle event
 * while enabled.
 */
using UnityEngine;

public class SpiderToggle : MonoBehaviour
{
	[SerializeField] GameObject spider;

    private void OnEnable() {
        PlayerPrefManager.spiderVisibileToggledEvent += OnArachnophobiaToggled;
	}

    private void OnDisable() {
        PlayerPrefManager.spiderVisibileToggledEvent -= OnArachnophobiaToggled;
	}

	private void Start()
	{
		spider.SetActive(PlayerPrefManager.Instance.playerPrefData.spiderVisible);
	}

	void OnArachnophobiaToggled(bool isOn) {
		spider.SetActive(isOn);
	}
}

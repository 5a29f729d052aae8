/*
 * Asks for confirmation before quitting. A click spawns the confirm popup under the parent canvas
 * with the localized quit question, and confirming autosaves player data and then quits the
 * application.
 */
using NormeRio.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BtnExitToDesktop : MonoBehaviour
{
    public GameObject areYouSurePopupPrefab;
    private Button btn;

    void OnEnable()
    {
        // The Button is looked up once and reused across enables.
        if (btn == null)
            btn = GetComponent<Button>();
        btn.onClick.AddListener(OnClickQuit);
    }

    private void OnDisable()
    {
        btn.onClick.RemoveListener(OnClickQuit);
    }

    void OnClickQuit()
    {
        var go = Instantiate(areYouSurePopupPrefab, GetComponentInParent<Canvas>().transform);
        var areYouSurePopup = go.GetComponent<AreYouSurePopup>();
        areYouSurePopup.Init(LocalizationService.GetPhraseTranslation("areyousure_quit"),
            () => { ActuallyQuit(); });
    }

    private void ActuallyQuit()
    {
        PlayerData.Autosave();
        Application.Quit();
    }
}

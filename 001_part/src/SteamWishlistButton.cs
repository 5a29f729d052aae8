/*
 * Opens a store page in the browser when the attached Button is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteamWishlistButton : MonoBehaviour
{
    private Button btn;

    private void OnEnable()
    {
        // The Button is looked up once and cached. Each enable adds the click listener and each
        // disable removes it, so the listener is never registered twice.
        if(btn == null)
        {
            btn = GetComponent<Button>();
        }

        btn.onClick.AddListener(OnClick);
    }

    private void OnDisable()
    {
        btn.onClick.RemoveListener(OnClick);
    }

    private void OnClick()
    {
        // Any fullscreen mode is switched to windowed before the URL is opened.
        if (Screen.fullScreenMode != FullScreenMode.Windowed)
        {
            Screen.fullScreenMode = FullScreenMode.Windowed;
        }

        Application.OpenURL("https://store.steampowered.com/app/1574580/Strange_Horticulture/");
    }
}

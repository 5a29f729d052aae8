/*
 * Returns to the Titles scene on click. Music and ambient sound are stopped through SoundManager
 * with argument 2, and the scene loads through LoadingScreen so its overlay shows in the meantime.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuButton : MonoBehaviour
{
    private Button btn_MainMenu;

    void Awake()
    {
        if (btn_MainMenu == null)
        {
            btn_MainMenu = GetComponent<Button>();
        }
    }

    void OnEnable()
    {
        if (btn_MainMenu == null)
        {
            btn_MainMenu = GetComponent<Button>();
        }
        btn_MainMenu.onClick.AddListener(OnClickMain);
    }

    void OnDisable()
    {
        btn_MainMenu.onClick.RemoveListener(OnClickMain);
    }

    void OnClickMain()
    {
        SoundManager.Instance.StopAllMusic(2);
        SoundManager.Instance.StopAllAmbient(2);
        LoadingScreen.LoadScene("Titles");
    }
}

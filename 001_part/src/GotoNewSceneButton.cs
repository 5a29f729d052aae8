/*
 * On click, plays the screen transition out and only then loads the chosen scene through the
 * loading screen, optionally fading ambient sound and music meanwhile.
 */
using UnityEngine;

public class GotoNewSceneButton : ButtonClickHandler
{
    [NaughtyAttributes.Dropdown("SceneList")]
    [SerializeField]
    string sceneName;
    private string[] SceneList
    {
        get { return SceneNames.List; }
    }

    [SerializeField]
    ScreenTransition screenTransition;

    [SerializeField]
    bool stopAllMusic;

    protected override void OnClick()
    {
        screenTransition.AnimateOut(() => LoadScene());

        if (stopAllMusic)
        {
            // Fades begin alongside the transition, not after it.
            SoundManager.StopAllAmbient(1f);
            SoundManager.StopAllMusic(2f);
        }
    }

    private void LoadScene()
    {
        LoadingScreen.LoadScene(sceneName);
    }
}

/*
 * Loads a scene asynchronously and reports normalized progress to a loading bar every frame until
 * loading finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public LoadingBar loadingBar;

    public void LoadScene(string sceneName)
	{
        StartCoroutine(LoadSceneAsync(sceneName));
    }

    IEnumerator LoadSceneAsync(string sceneName)
    {
        yield return null;

        AsyncOperation loader = SceneManager.LoadSceneAsync(sceneName);

        // Unity reports load progress only up to 0.9 before the scene activates, so it is
        // rescaled: 0.45 becomes 0.5.
        while (!loader.isDone)
        {
            Debug.Log("Loading progress (1): " + (loader.progress * 100f) + "%");

            //percentCompleted is 0 to 1
            var percentCompleted = Mathf.Clamp01(loader.progress / 0.9f);

            Debug.Log("Loading progress: " + (percentCompleted * 100f) + "%");

            loadingBar.OnUpdate(percentCompleted);
            yield return null;
        }
    }
}

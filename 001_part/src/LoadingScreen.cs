/*
 * Persistent loading overlay: the first instance survives scene changes and hides itself, and
 * later copies are destroyed. LoadScene shows it and runs the async load on that instance, so
 * Instance must exist before the call.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    public static LoadingScreen Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        gameObject.SetActive(false);
    }

    public static void LoadScene(string sceneName)
    {
        // Activated before StartCoroutine, because Unity cannot start a coroutine on an inactive
        // object.
        Instance.gameObject.SetActive(true);
        Instance.StartCoroutine(LoadSceneAsync(sceneName));
    }

    static IEnumerator LoadSceneAsync(string sceneName)
    {
        yield return null;
        yield return new WaitForSeconds(0.1f);

        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(sceneName);

        while (!asyncOperation.isDone)
        {

            yield return null;
        }

        //disable settings
        GlobalReferences.settingsAreEnabled = false;

        Instance.gameObject.SetActive(false);
    }
}

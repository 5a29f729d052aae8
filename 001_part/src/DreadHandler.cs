using System.Collections;
using UnityEngine;

/// <summary>
/// Dread earned in events: tokens fly from where it was earned into the insanity meter and the
/// amount is kept in the save. A full meter ends in the game-over scene.
/// </summary>
public class DreadHandler : MonoBehaviour
{
    [SerializeField] private TokenEffect tokenEffect;
    [SerializeField] private InsanityMeter insanityMeter;
    [SerializeField] private ScreenTransition screenTransition;

    private bool isGameOver;

    private void OnEnable()
    {
        insanityMeter.onDied += OnDied;
    }

    private void OnDisable()
    {
        insanityMeter.onDied -= OnDied;
    }

    /// <summary>
    /// Waits a frame so the meter has reset itself before the saved dread is put back.
    /// </summary>
    private IEnumerator Start()
    {
        yield return null;

        if (PlayerData.currentSave.currentDread > 0)
            insanityMeter.Add(PlayerData.currentSave.currentDread);
    }

    public void EarnDread(int amount, Vector3 position)
    {
        if (isGameOver || amount <= 0)
            return;

        tokenEffect.DoEffect(amount, position);
        PlayerData.currentSave.currentDread += amount;
        SoundManager.PlaySingle(SoundManager.Instance.sfx.earnDread, 1f);

        insanityMeter.Add(amount);
    }

    private void OnDied()
    {
        if (isGameOver)
            return;

        isGameOver = true;
        PlayerData.currentSave.totalGameOvers++;
        PlayerData.currentSave.currentScene = SceneNames.GameOver;
        PlayerData.Autosave();

        SoundManager.StopAllMusic(1f);
        screenTransition.AnimateOut(() => LoadingScreen.LoadScene(SceneNames.GameOver));
    }
}

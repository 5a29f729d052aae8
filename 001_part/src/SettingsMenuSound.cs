/*
 * Binds the music and SFX sliders to saved preferences: Awake loads the stored volumes, and each
 * change while enabled is both saved and applied to SoundManager.
 */
using UnityEngine;

public class SettingsMenuSound : MonoBehaviour
{
    public SliderSettingHandler slider_MusicVolume;
    public SliderSettingHandler slider_SfxVolume;

    private void Awake()
    {
        slider_MusicVolume.SetValue(PlayerPrefManager.Instance.playerPrefData.musicVolume);
        slider_SfxVolume.SetValue(PlayerPrefManager.Instance.playerPrefData.sfxVolume);
    }

    private void OnEnable()
    {
        slider_MusicVolume.changedEvent += OnChangedMusicVolume;
        slider_SfxVolume.changedEvent += OnChangedSfxVolume;
    }

    private void OnDisable()
    {
        slider_MusicVolume.changedEvent -= OnChangedMusicVolume;
        slider_SfxVolume.changedEvent -= OnChangedSfxVolume;
    }

    private void OnChangedMusicVolume(int value)
    {
        // Saving and applying in one step makes each slider move audible at once.
        PlayerPrefManager.Instance.SaveMusicVolume(value);
        SoundManager.Instance.SetMusicVolume(value);
    }

    private void OnChangedSfxVolume(int value)
    {
        PlayerPrefManager.Instance.SaveSfxVolume(value);
        SoundManager.Instance.SetSFXVolume(value);
    }
}

/*
 * Extension methods that ignore their receiver and pass every argument unchanged to the static
 * method of the same name. Because the receiver is never read, calling them on a null instance
 * still plays the sound.
 */
using UnityEngine;

/// <summary>
/// The older calls through SoundManager.Instance, handed on to the static SoundManager API.
/// </summary>
public static class SoundManagerExtensions
{
    /// <summary>
    /// The defaults written here are the ones passed on whenever a caller leaves an argument out,
    /// whatever defaults the static method declares.
    /// </summary>
    public static void PlaySingle(this SoundManager soundManager, AudioClip clip, float volume = 1f, bool allowOverlap = false)
    {
        SoundManager.PlaySingle(clip, volume, allowOverlap);
    }

    public static void PlaySingleWithPitch(this SoundManager soundManager, AudioClip clip, float volume = 1f, float pitch = 1f)
    {
        SoundManager.PlaySingleWithPitch(clip, volume, pitch);
    }

    public static void PlayMusicLoop(this SoundManager soundManager, AudioClip clip, float fadeTime = 0f, float volScale = 1f, float startTime = 0f, bool allowSameTrackToOverlap = false)
    {
        SoundManager.PlayMusicLoop(clip, fadeTime, volScale, startTime, allowSameTrackToOverlap);
    }

    public static void StopAllMusic(this SoundManager soundManager, float fadeTime)
    {
        SoundManager.StopAllMusic(fadeTime);
    }

    public static void StopAllAmbient(this SoundManager soundManager, float fadeTime)
    {
        SoundManager.StopAllAmbient(fadeTime);
    }
}

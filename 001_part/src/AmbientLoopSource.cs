/*
 * Plain data holder pairing an AudioSource with its volume scale, stopping flag and tween id.
 */
using UnityEngine;

public class AmbientLoopSource
{
    public UnityEngine.AudioSource audioSource;
    public float volumeScale;
    public bool stopping = false;
    public int tweenId;
}

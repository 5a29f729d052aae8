using Spine;
using Spine.Unity;

/// <summary>
/// Where a Spine animation stood on a track (name, track, normalised time, loop, speed), so it can
/// be put back on another skeleton.
/// </summary>
[System.Serializable]
public class AnimState
{
    public string animName;
    public int trackIndex;
    /// <summary>
    /// Time through the animation, 0 at its start and 1 at its end.
    /// </summary>
    public float t;
    public bool looping;
    public float timeScale = 1f;

    /// <summary>
    /// Starts the animation on the same track at the same point without mixing.
    /// </summary>
    public void ApplyTo(SkeletonGraphic skeletonGraphic)
    {
        TrackEntry trackEntry = skeletonGraphic.AnimationState.SetAnimation(trackIndex, animName, looping);
        trackEntry.MixDuration = 0;
        trackEntry.TimeScale = timeScale;
        trackEntry.TrackTime = t * trackEntry.AnimationEnd;
    }
}

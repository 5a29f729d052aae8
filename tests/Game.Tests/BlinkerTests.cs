/*
 * Checks that a Blinker beside a SkeletonGraphic starts no animation in the first 1.5 seconds, and
 * that the last animation started by 10.5 seconds is on track 10; the Start handler keeps the
 * track of each new entry.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class BlinkerTests
{
    [Fact]
    public void BlinksOnTrackTenWithinTenSeconds()
    {
        Engine.Reset();
        var go = new GameObject("Eyes");
        var skeleton = go.AddComponent<SkeletonGraphic>();
        var blinker = go.AddComponent<Blinker>();
        blinker.anim_Blink = "blink";

        // -1 stays only while no animation has started, because real track indexes are never
        // negative.
        int blinkTrack = -1;
        skeleton.AnimationState.Start += entry => blinkTrack = entry.TrackIndex;

        Engine.Run(1.5f);
        Assert.Equal(-1, blinkTrack);

        Engine.Run(9f);
        Assert.Equal(10, blinkTrack);
    }
}

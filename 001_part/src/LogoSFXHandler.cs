/*
 * Plays the title-logo sound sequence. Two intro sounds start together at Start, and the remaining
 * effects are scheduled with LeanTween delayed calls, measured in seconds from that moment. Each
 * scheduled method plays exactly one sound effect. The delays rather than the call order set the
 * sequence, so changing a timing means editing its number here.
 */
using UnityEngine;

public class LogoSFXHandler : MonoBehaviour
{
    private void Start()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.logoIntro1, 1f, false);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.logoIntro2, 1f, false);


        // Sounds play at these times: entry at 1 s, main whoosh at 2 s, first small whoosh at 3 s,
        // candles at 3.2 s, goldify and second whoosh together at 3.5 s, third whoosh at 3.9 s,
        // and buttons at 5 s.
        LeanTween.delayedCall(1, LogoEntry);
        LeanTween.delayedCall(3.5f, LogoGoldify);
        LeanTween.delayedCall(2f, MainFireWhoosh);
        LeanTween.delayedCall(3f, FireWhoosh1);
        LeanTween.delayedCall(3.5f, FireWhoosh2);
        LeanTween.delayedCall(3.9f, FireWhoosh3);
        LeanTween.delayedCall(3.2f, LightCandles);
        LeanTween.delayedCall(5.0f, EnterButtons);
    }

    private void LogoEntry()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.mapEventWhoosh, 1f, false);
    }

    private void LogoGoldify()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.logoGoldify, 1f, false);
    }

    private void LightCandles()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.candleLight_Titles, 1f, false);
    }

    private void MainFireWhoosh()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.mainFireWhoosh_Titles, 1f, false);
    }

    private void EnterButtons()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.labelWhooshIn, 1f, false);
    }

    private void FireWhoosh1()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.fireWhoosh_Titles_Small1, 1f, false);
    }

    private void FireWhoosh2()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.fireWhoosh_Titles_Small2, 1f, false);
    }

    private void FireWhoosh3()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.fireWhoosh_Titles_Small3, 1f, false);
    }
}

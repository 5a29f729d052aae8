/*
 * Plays the envelope-opening sequence for a letter. Open dresses the paper and envelope meshes,
 * triggers the envelope animator and, after a short delay, starts three tweens together. The
 * letter rises first and triggers its own open animation when it arrives. The envelope drops away
 * over a longer tween, and when that ends onAnimComplete is raised with the letter's world
 * position.
 */
using UnityEngine;

public class LetterOpenAnim : MonoBehaviour
{
    public delegate void OnAnimComplete(Vector3 globalEndPos);
    public event OnAnimComplete onAnimComplete;

    public Animator envelopeAnim;
    public Animator letterAnim;

    public SkinnedMeshRenderer paperRenderer;
    public SkinnedMeshRenderer paperBackRenderer;
    public MeshRenderer envelopeRenderer_Back;
    public MeshRenderer envelopeRenderer_Middle;
    public SkinnedMeshRenderer envelopeRenderer_Top1;
    public SkinnedMeshRenderer envelopeRenderer_Top2;

    public EnvelopeStyles envelopeStyleData;

    private LetterTextureCreator letterTextureCreator;

    public void Open(int envelopeVariant, LetterData letterData)
    {
        if (letterTextureCreator == null)
        {
            // Found on the first Open, so a LetterTextureCreator must exist in the scene by then.
            letterTextureCreator = FindObjectOfType<LetterTextureCreator>();
        }

        // set textures
        paperRenderer.material.SetTexture("_MainTex", letterTextureCreator.GetLetterTexture(letterData));
        paperBackRenderer.material.SetTexture("_MainTex", letterData.paper.texture);

        // envelopeVariant counts from 1: variant 1 uses envelopes[0], and 0 or a value past the
        // list's size falls outside it.
        int styleIndex = envelopeVariant - 1;

        envelopeRenderer_Back.material.SetTexture("_MainTex", envelopeStyleData.envelopes[styleIndex].back.texture);
        envelopeRenderer_Middle.material.SetTexture("_MainTex", envelopeStyleData.envelopes[styleIndex].middle.texture);
        envelopeRenderer_Top1.material.SetTexture("_MainTex", envelopeStyleData.envelopes[styleIndex].top1.texture);
        envelopeRenderer_Top2.material.SetTexture("_MainTex", envelopeStyleData.envelopes[styleIndex].top2.texture);

        //play anims
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.envelopeOpen);

        envelopeAnim.SetTrigger("Open");

        // Shared start delay: the pull-out sound and all three tweens begin 0.6 s after Open.
        float delay = 0.6f;

        LeanTween.delayedCall(delay, PlayPullOutSFX);
        LeanTween.moveLocalY(gameObject, transform.position.y - 4.35f, 3f).setEase(LeanTweenType.easeInOutCubic).setDelay(delay);
        // The letter tween ends 1.4 s after Open (0.6 + 0.8), well before the envelope tween ends
        // at 3.6 s.
        LeanTween.moveLocalY(letterAnim.gameObject, 8.7f, 0.8f).setEase(LeanTweenType.easeInOutCubic).setDelay(delay).setOnComplete(OnCompleteFirstSection);
        LeanTween.moveLocalY(envelopeAnim.gameObject, -10f, 3f).setEase(LeanTweenType.easeInOutCubic).setDelay(delay).setOnComplete(OnCompleted);
    }

    void PlayPullOutSFX()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.letterPullOut);
    }

    void OnCompleteFirstSection()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.letterOpen);

        letterAnim.SetTrigger("Open");
    }

    void OnCompleted()
    {
        if (onAnimComplete != null)
        {
            onAnimComplete(letterAnim.transform.position);
        }
    }
}

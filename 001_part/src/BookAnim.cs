/*
 * Plays a book opening or closing. Each call sets both page textures and fires the Animator
 * trigger. It then tweens the animated child along local X and the book's Z rotation over 1.1
 * seconds, and plays a sound with a random pitch. The closed flag makes a repeated Open or Close
 * do nothing until the other one is called, and onAnimComplete is raised when the rotation tween
 * ends.
 */
using System;
using UnityEngine;

public class BookAnim : MonoBehaviour
{
    public Animator anim;

    public SkinnedMeshRenderer page1;
    public SkinnedMeshRenderer page2;

    float time = 1.1f;

    public delegate void OnAnimComplete();
    public event OnAnimComplete onAnimComplete;

    /// <summary>
    /// Read in Awake; Close tweens the book back to this Z angle, while Open tweens it to 0.
    /// </summary>
    private float originalZRotation;

    /// <summary>
    /// Starts true, so a Close before any Open is ignored; Open slides the animated child to local
    /// x 1.95 and Close returns it to 0.
    /// </summary>
    private bool closed = true; 

    private void Awake()
    {
        originalZRotation = transform.rotation.eulerAngles.z;
    }

    public void Close(Texture sprite_page1, Texture sprite_page2)
    {
        if (!closed)
        {
            closed = true;
            page1.material.SetTexture("_MainTex", sprite_page1);
            page2.material.SetTexture("_MainTex", sprite_page2);

            anim.SetTrigger("Close");
            LeanTween.moveLocalX(anim.gameObject, 0, time).setEase(LeanTweenType.easeOutCubic);
            LeanTween.rotateZ(gameObject, originalZRotation, time).setEase(LeanTweenType.easeOutCubic).setOnComplete(AnimCompleted);
            SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.bookClose, 1f, UnityEngine.Random.Range(0.8f, 1.2f));
        }
    }

    public void Open(Texture sprite_page1, Texture sprite_page2)
    {
        if (closed)
        {
            closed = false;

            page1.material.SetTexture("_MainTex", sprite_page1);
            page2.material.SetTexture("_MainTex", sprite_page2);

            anim.SetTrigger("Open");
            LeanTween.moveLocalX(anim.gameObject, 1.95f, time).setEase(LeanTweenType.easeOutCubic);
            LeanTween.rotateZ(gameObject, 0, time).setEase(LeanTweenType.easeOutCubic).setOnComplete(AnimCompleted);
            SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.bookOpen, 1f, UnityEngine.Random.Range(0.8f, 1.2f));
        }
    }

    private void AnimCompleted()
    {
        if (onAnimComplete != null)
        {
            onAnimComplete.Invoke();
        }
    }
}

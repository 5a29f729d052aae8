/*
 * Plays one page turn. Each call sets the textures of all four pages, fires the Back or Forward
 * Animator trigger and tweens the Z rotation over 0.8 seconds. It also plays a page-turn sound
 * with a random pitch between 0.8 and 1.2, and onAnimComplete is raised when the rotation tween
 * ends. No flag guards the calls, so every call plays.
 */
using System;
using UnityEngine;

public class PageAnim : MonoBehaviour
{
    public Animator anim;

    float time = 0.8f;

    /// <summary>
    /// page1 and page4 are plain meshes and only page2 and page3 are skinned, but all four get a
    /// texture on every turn.
    /// </summary>
    public MeshRenderer page1;
    public SkinnedMeshRenderer page2;
    public SkinnedMeshRenderer page3;
    public MeshRenderer page4;

    public delegate void OnAnimComplete();
    public event OnAnimComplete onAnimComplete;

    /// <summary>
    /// Read in Awake; Back tweens back to this Z angle and Forward tweens to 0.
    /// </summary>
    private float originalZRotation;

    private void Awake()
    {
        originalZRotation = transform.rotation.eulerAngles.z;
    }

    public void Back(Texture texture_page1, Texture texture_page2, Texture texture_page3, Texture texture_page4)
    {
        page1.material.SetTexture("_MainTex", texture_page1);
        page2.material.SetTexture("_MainTex", texture_page2);
        page3.material.SetTexture("_MainTex", texture_page3);
        page4.material.SetTexture("_MainTex", texture_page4);

        anim.SetTrigger("Back");
        LeanTween.rotateZ(gameObject, originalZRotation, time).setEase(LeanTweenType.easeOutCubic).setOnComplete(AnimCompleted);
        SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.GetPageTurn(), 1f, UnityEngine.Random.Range(0.8f, 1.2f));
    }

    public void Forward(Texture texture_page1, Texture texture_page2, Texture texture_page3, Texture texture_page4)
    {
        page1.material.SetTexture("_MainTex", texture_page1);
        page2.material.SetTexture("_MainTex", texture_page2);
        page3.material.SetTexture("_MainTex", texture_page3);
        page4.material.SetTexture("_MainTex", texture_page4);

        anim.SetTrigger("Forward");
        LeanTween.rotateZ(gameObject, 0, time).setEase(LeanTweenType.easeOutCubic).setOnComplete(AnimCompleted);
        SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.GetPageTurn(), 1f, UnityEngine.Random.Range(0.8f, 1.2f));
    }

    private void AnimCompleted()
    {
        if (onAnimComplete != null)
        {
            onAnimComplete.Invoke();
        }
    }
}

/*
 * Animates the paper map between folded and unfolded. Each change picks the front and back
 * textures for the current locale and fires the Animator trigger. It tweens the animated child's
 * local X and the object's Z rotation over 1.1 seconds, and raises onAnimComplete when the
 * rotation ends. The folded flag makes a repeated Fold or Unfold do nothing, while ZoomIn and
 * ZoomOut move the camera and the desk map separately.
 */
using System;
using System.Collections.Generic;
using NormeRio.Localization;
using UnityEngine;

/// <summary>
/// Pairs a locale string with a texture so the inspector lists can be turned into lookups keyed by
/// locale.
/// </summary>
[Serializable]
public class TextureWithLocale
{
    [SerializeField]
    [LocaleProperty(false, LocalePropertyDrawMode.DropdownAndText)]
    private string _locale;
    [SerializeField]
    private Texture _data;
    public string locale => _locale;
    public Texture data => _data;
}

public class MapFoldAnim : MonoBehaviour
{
    public GameObject mapOnDesk;

    public Animator anim;

    float time = 1.1f;

    public delegate void OnAnimComplete();
    public event OnAnimComplete onAnimComplete;

    private float originalZRotation;

    private bool folded = true;

    public CameraController cameraController;

    public SkinnedMeshRenderer mapFront;
    public SkinnedMeshRenderer mapBack;

    public List<TextureWithLocale> mapFrontTextures;
    public List<TextureWithLocale> mapBackTextures;

    private Dictionary<string, Texture> mapFrontTextures_Dict;
    private Dictionary<string, Texture> mapBackTextures_Dict;

    private void Awake()
    {
        originalZRotation = transform.rotation.eulerAngles.z;

        // Dictionary.Add throws if two entries share a locale, and a locale missing from a list
        // makes the indexer in Fold and Unfold throw while that locale is current.
        mapFrontTextures_Dict = new Dictionary<string, Texture>();
        foreach (TextureWithLocale t in mapFrontTextures)
        {
            mapFrontTextures_Dict.Add(t.locale, t.data);
        }

        mapBackTextures_Dict = new Dictionary<string, Texture>();
        foreach (TextureWithLocale t in mapBackTextures)
        {
            mapBackTextures_Dict.Add(t.locale, t.data);
        }
    }

    public void Fold()
    {
        if (!folded)
        {
            folded = true;

            mapFront.material.SetTexture("_MainTex", mapFrontTextures_Dict[LocalizationService.CurrentLocale]);
            mapBack.material.SetTexture("_MainTex", mapBackTextures_Dict[LocalizationService.CurrentLocale]);

            anim.SetTrigger("Fold");
            // Folding slides the animated child to local x 2.25 and returns the rotation to the
            // angle read in Awake; Unfold uses x 0 and rotation 0.
            LeanTween.moveLocalX(anim.gameObject, 2.25f, time).setEase(LeanTweenType.easeOutCubic);
            LeanTween.rotateZ(gameObject, originalZRotation, time).setEase(LeanTweenType.easeOutCubic).setOnComplete(AnimCompleted);
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.mapClose);
        }
        // Runs even when the map is already folded, so the camera zooms out on every call.
        ZoomOut();
    }

    public void Unfold()
    {
        if (folded)
        {
            folded = false;

            Debug.Log("Unfold map, current locale: " + (string)LocalizationService.CurrentLocale);
            // Only logs the stored locale keys; the textures are chosen by the lines that follow.
            foreach (string k in mapFrontTextures_Dict.Keys)
            {
                Locale l = (Locale)k;
                Debug.Log("Locale: " + (string)l);
            }
            mapFront.material.SetTexture("_MainTex", mapFrontTextures_Dict[LocalizationService.CurrentLocale]);
            mapBack.material.SetTexture("_MainTex", mapBackTextures_Dict[LocalizationService.CurrentLocale]);

            anim.SetTrigger("Unfold");
            LeanTween.moveLocalX(anim.gameObject, 0, time).setEase(LeanTweenType.easeOutCubic);
            LeanTween.rotateZ(gameObject, 0, time).setEase(LeanTweenType.easeOutCubic).setOnComplete(AnimCompleted);
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.mapOpen);
        }
    }

    public void ZoomIn(Action onComplete = null)
    {
        cameraController.ZoomIn(time);
        // The desk map slides to local (-45, 0) in step with the camera zoom; onComplete, if
        // given, runs when that move ends.
        LeanTween.moveLocal(mapOnDesk, new Vector2(-45, 0), time).setOnComplete(onComplete);
    }

    public void ZoomOut()
    {
        cameraController.ZoomOut(time);
    }

    private void AnimCompleted()
    {
        if (onAnimComplete != null)
        {
            onAnimComplete.Invoke();
        }
    }
}

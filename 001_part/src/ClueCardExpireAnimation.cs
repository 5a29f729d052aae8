/*
 * Plays the expiry of a clue card from a render texture of that card. ShowCardAndExit places the
 * card, tweens it up and tilted over 0.8 s and settles it over 0.5 s. At 0.08 s it switches to the
 * dissolve material, starts the particles and animates the group out, which destroys the object
 * when done. A completion sound plays when the settle ends at 1.3 s.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClueCardExpireAnimation : MonoBehaviour
{
    [SerializeField]
    private RawImage image_ClueCardTexture;
    [SerializeField]
    private GameObject particlesObject;
    [SerializeField]
    private AnimationGroup anims;
    [SerializeField]
    private Material material_Lit;
    [SerializeField]
    private Material material_Dissolve;

    private void Awake()
    {
        // Each instance starts lit, with no particles, until DoEffect switches it to dissolve.
        particlesObject.SetActive(false);
        image_ClueCardTexture.material = material_Lit;
    }

    public void ShowCardAndExit(RenderTexture cardTexture)
    {
        image_ClueCardTexture.texture = cardTexture;
        image_ClueCardTexture.SetNativeSize();

        anims.GoToEnd();

        // This overrides the position given at instantiation; z becomes 0.
        transform.position = new Vector3(-10, -30);
        float delay = 0f;
        float seconds = 0.8f;
        float bounceTime = 0.5f;
        // Each axis has paired tweens: one eases out over the first 0.8 s, and one eases back in
        // over the next 0.5 s, delayed to start when the first ends.
        LeanTween.rotateX(gameObject, 20f, seconds).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
        LeanTween.rotateX(gameObject, 0f, bounceTime).setEase(LeanTweenType.easeInCubic).setDelay(delay + seconds);

        LeanTween.rotateY(gameObject, -15f, seconds).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
        LeanTween.rotateY(gameObject, 0f, bounceTime).setEase(LeanTweenType.easeInCubic).setDelay(delay + seconds);

        LeanTween.rotateZ(gameObject, -5f, seconds).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
        // The settle ends on a random tilt between 3 and 6 degrees, so cards don't land
        // identically.
        LeanTween.rotateZ(gameObject, Random.Range(3f, 6f), bounceTime).setEase(LeanTweenType.easeInCubic).setDelay(delay + seconds);

        LeanTween.moveX(gameObject, 3, seconds).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
        LeanTween.moveX(gameObject, 0, bounceTime).setEase(LeanTweenType.easeInCubic).setDelay(delay + seconds);

        // Vertical movement is one continuous 1.3 s tween instead of a pair.
        LeanTween.moveY(gameObject, 3, seconds + bounceTime).setEase(LeanTweenType.easeOutCubic).setDelay(delay);

        LeanTween.scale(gameObject, Vector3.one * 1.4f, seconds).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
        LeanTween.scale(gameObject, Vector3.one, bounceTime).setEase(LeanTweenType.easeInCubic).setDelay(delay + seconds);

        LeanTween.delayedCall(delay + seconds + bounceTime, PlaySFX);

        // The dissolve starts at 10 percent of the lift, 0.08 s, while the tweens keep running.
        LeanTween.delayedCall(delay + (seconds * 0.1f), DoEffect);


    }

    private void PlaySFX()
    {
        SoundManager.PlaySingle(SoundManager.Instance.sfx.clueCardComplete, 1f, false);
    }

    private void DoEffect()
    {
        image_ClueCardTexture.material = material_Dissolve;
        particlesObject.SetActive(true);
        anims.AnimateOut(OnAnimatedOut);

        SoundManager.PlaySingle(SoundManager.Instance.sfx.clueCardComplete_Start, 1f, false);
    }

    private void OnAnimatedOut()
    {
        Destroy(gameObject);
    }
}

/*
 * Plays a logo intro in stages. Both parts start hidden; after 1.5 s the seed animation plays with
 * a sound, and its completion starts the logo animation. When that ends, the seed is hidden and
 * the bloom is changed through RuntimeBloom.
 */
using UnityEngine;

public class LogoAnim_FORSCREENCAPUSAGE : MonoBehaviour
{
    public RuntimeBloom runtimeBloom;
    public SimpleEntryAnimVert seedEntryAnim;
    public TitleLogoAnimation logoAnim;

    void Awake()
    {
        logoAnim.gameObject.SetActive(false);
        seedEntryAnim.gameObject.SetActive(false);
    }

    void Start()
    {
        LeanTween.delayedCall(1.5f, AfterFadeIn);
    }

    void AfterFadeIn()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.logoStart);

        seedEntryAnim.gameObject.SetActive(true);
        seedEntryAnim.AnimateIn(DoLogoAnim);
    }

    void DoLogoAnim()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.logoAppear, 0.6f);

        logoAnim.gameObject.SetActive(true);
        logoAnim.AnimateIn(OnComplete);
    }

    void OnComplete()
    {
        seedEntryAnim.gameObject.SetActive(false);

        runtimeBloom.ChangeBloomAtRuntime(0, 5);
    }
}

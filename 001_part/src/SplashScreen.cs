/*
 * Runs the startup logo sequence by chaining callbacks. After two seconds the iceberg logo
 * animates in and straight back out, and one second later the Spine logo is shown. When the Spine
 * animation completes, the fade animates out and the Titles scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class SplashScreen : MonoBehaviour
{
    public GameObject logoAnim_EldeLio;
    public GameObject logo_Iceberg;

    public EntryAnimBase icebergAnim;

    public SkeletonGraphic skeletongGraphic_EldeLio;

    public EntryAnimBase fadeAnim;

    void Start()
    {
        logo_Iceberg.SetActive(false);
        logoAnim_EldeLio.SetActive(false);

        LeanTween.delayedCall(2f, ShowLogoIceberg);
    }

    private void ShowLogoIceberg()
    {
        logo_Iceberg.SetActive(true);

        icebergAnim.AnimateIn(OnIcebergAnimatedIn);
    }

    private void OnIcebergAnimatedIn()
    {
        icebergAnim.AnimateOut(OnIcebergAnimatedOut);
    }

    private void OnIcebergAnimatedOut()
    {
        LeanTween.delayedCall(1f, ShowLogoBV);
    }

    private void ShowLogoBV()
    {
        // The handler is attached before activation, so it is in place before the animation can
        // start and complete.
        skeletongGraphic_EldeLio.AnimationState.Complete += OnBVLogoComplete;
        logoAnim_EldeLio.SetActive(true);
    }

    private void OnBVLogoComplete(TrackEntry trackEntry)
    {
        fadeAnim.gameObject.SetActive(true);

        fadeAnim.AnimateOut(OnAnimatedOut);
    }

    private void OnAnimatedOut()
    {
        LoadingScreen.LoadScene("Titles");
    }
}

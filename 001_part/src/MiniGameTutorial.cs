/*
 * An overlay that animates in on enable and registers with OverlayManager. Back animates it out
 * and deactivates it when the animation ends, and deactivation unregisters it.
 */
using UnityEngine;

public class MiniGameTutorial : MonoBehaviour
{
    [SerializeField] private AnimationGroup anims;
    [SerializeField] private DynamicUIButton button_Back;

    private void OnEnable()
    {
        button_Back.AddListener(OnClickBack);
        anims.AnimateIn(null);
        button_Back.AnimateIn(null);
        OverlayManager.OnOverlayAdded(gameObject);
    }

    private void OnDisable()
    {
        button_Back.RemoveListener(OnClickBack);
        OverlayManager.OnOverlayRemoved(gameObject);
    }

    private void OnClickBack()
    {
        button_Back.AnimateOut(null);
        anims.AnimateOut(OnAnimatedOut);
        // Dropping the listener at once means a second click during the out animation does
        // nothing.
        button_Back.RemoveListener(OnClickBack);
    }

    private void OnAnimatedOut()
    {
        gameObject.SetActive(false);
    }
}

/*
 * Base class for content loaded into a MenuOverlayContainer, which passes itself in through Init
 * so a module can close the whole overlay. Start plays the entry animations and a whoosh-in sound.
 * Exit plays them out with a whoosh-out and destroys the module once the animation ends.
 */
using UnityEngine;
using UnityEngine.Localization;

public class MenuModule : MonoBehaviour
{
    [SerializeField] private AnimationGroup entryAnims;
    public bool showExitButton;

    protected MenuOverlayContainer container;

    protected virtual void Start()
    {
        entryAnims.AnimateIn();
        SoundManager.PlaySingle(SoundManager.Instance.sfx.labelWhooshIn);
    }

    public void Init(MenuOverlayContainer _container)
    {
        container = _container;
    }

    public void ExitMenuOverlay()
    { 
        container.Exit();   
    }

    public virtual void Exit()
    {
        entryAnims.AnimateOut(OnAnimatedOut, false);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.labelWhooshOut);
    }

    private void OnAnimatedOut()
    {
        Destroy(gameObject);
    }
}

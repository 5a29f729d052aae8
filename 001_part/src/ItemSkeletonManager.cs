/*
 * Carries animation state across the listed skeleton handlers. When one is disabled its state is
 * saved, and the next one enabled has that state applied, so swapping skeletons continues the
 * animation. One shared prevState holds the state of whichever handler was disabled last; nothing
 * is applied before any handler has been disabled.
 */
using UnityEngine;

public class ItemSkeletonManager : MonoBehaviour
{
    [SerializeField] private ItemAnimationHandler[] animHandlers;

    private AnimState prevState;

    private void OnEnable()
    {
        for (int i = 0; i < animHandlers.Length; i++) 
        {
            animHandlers[i].onEnabled += OnSkeletonEnabled;
            animHandlers[i].onDisabled += OnSkeletonDisabled;
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < animHandlers.Length; i++) 
        {
            animHandlers[i].onEnabled -= OnSkeletonEnabled;
            animHandlers[i].onDisabled -= OnSkeletonDisabled;
        }
    }

    private void OnSkeletonDisabled(ItemAnimationHandler animHandler)
    {
        prevState = animHandler.GetState();
    }

    private void OnSkeletonEnabled(ItemAnimationHandler animHandler)
    {
        if (prevState != null) 
        {
            animHandler.ApplyState(prevState);
        }
    }
}

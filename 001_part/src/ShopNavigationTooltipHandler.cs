/*
 * Shows hints in the shop on early days. On days 2 and 3, if exploring is not yet activated, it
 * turns on the drawer notification animations and narrates a drawer tip after 2 seconds. From day
 * index 1 onward, until the used-navigation trigger is set, it shows the arrow-key animation and a
 * navigation narration after 4 seconds. Opening any listed drawer turns the drawer notifications
 * off.
 */
using UnityEngine;
using UnityEngine.Localization;

public class ShopNavigationTooltipHandler : MonoBehaviour
{
    [SerializeField] private GameObject arrowKeysAnimation;

    [SerializeField] private ShowTooltipEvent tooltipEvent;

    [SerializeField] private NamedTrigger trigger_UsedNavigation;

    [SerializeField] private ShowTooltipEvent tooltip_Drawers;
    [SerializeField] private GameObject[] anims_DrawerNotifications;

    [SerializeField] private DrawerToggleHandler[] drawers;
    [SerializeField] private AnimationGroup anims;

    /// <summary>
    /// Every entry in drawers must be assigned, since each one is subscribed here and unsubscribed
    /// in OnDisable.
    /// </summary>
    private void OnEnable()
    {
        for(int i = 0; i < drawers.Length; i++)
        {
            drawers[i].onOpened += OnAnyDrawerOpened;
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < drawers.Length; i++)
        {
            drawers[i].onOpened -= OnAnyDrawerOpened;
        }
    }

    private void Start()
    {
        arrowKeysAnimation.SetActive(false);
        Utilities.SetObjectsActive(anims_DrawerNotifications, false);

        if(PlayerData.currentSave.currentDayIndex == 2 || PlayerData.currentSave.currentDayIndex == 3)
        {
            if(!PlayerData.currentSave.exploreActivated)
            {
                LeanTween.delayedCall(2.0f, ShowDrawerTooltip);
                Utilities.SetObjectsActive(anims_DrawerNotifications, true);
            }
        }

        if (PlayerData.currentSave.currentDayIndex > 0 && !trigger_UsedNavigation.IsSet())
        {
            LeanTween.delayedCall(4.0f, ShowNavigationTooltip);
        }
    }

    public void ShowNavigationTooltip()
    {
        // Checked again because the trigger may have become set during the 4-second delay from
        // Start.
        if (!trigger_UsedNavigation.IsSet())
        {
            arrowKeysAnimation.SetActive(true);
            anims.AnimateIn();

            AddNavigationNarration();
        }
    }

    private void AddNavigationNarration()
    {
        NarrationHandler.AddNarration(tooltipEvent.GetTooltip());
    }

    private void ShowDrawerTooltip()
    {
        NarrationHandler.AddNarration(tooltip_Drawers.GetTooltip());
    }

    public void OnAnyDrawerOpened()
    {
        Utilities.SetObjectsActive(anims_DrawerNotifications, false);
    }
}

/*
 * After the base entry animation starts, builds the credits list by spawning one element per
 * credits entry, in order, under the container. An entry with no names, no image and an empty role
 * becomes a divider. One with an image, or with no names, uses the title prefab, and any other
 * uses the normal entry prefab.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class CreditsMenuModule : MenuModule
{
    [SerializeField] private RectTransform creditsContainer;
    [SerializeField] private CreditsEntry prefab_CreditEntry;
    [SerializeField] private CreditsEntry prefab_CreditTitle;
    [SerializeField] private CreditsData creditsData;
    [SerializeField] private GameObject prefab_Divider;

    protected override void Start()
    {
        base.Start();

        for(int i = 0; i < creditsData.credits.Length; i++)
        {
            if(creditsData.credits[i].names.Length == 0 && creditsData.credits[i].image == null && creditsData.credits[i].role.IsEmpty)
            {
                Instantiate(prefab_Divider, creditsContainer);
            }
            else
            {
                // Reached only when names, image or role is set, so a role with no names is shown
                // with the title prefab.
                if(creditsData.credits[i].image != null || creditsData.credits[i].names.Length == 0)
                {
                    CreditsEntry entry = Instantiate(prefab_CreditTitle, creditsContainer);
                    entry.Init(creditsData.credits[i]);
                }
                else
                {
                    CreditsEntry entry = Instantiate(prefab_CreditEntry, creditsContainer);
                    entry.Init(creditsData.credits[i]);
                }
            }
        }
    }
}

/*
 * Builds the end-of-game credits list at Start by placing one prefab per credits entry into the
 * scrolling container, and restarts the auto-scroller each time it is enabled. An entry with no
 * names, no image and an empty role becomes a divider. An entry with an image, or with a role but
 * no names, becomes a title. Any other entry becomes a normal credit entry. Both titles and
 * entries are set up through the same Init call.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsEndOfGame : MonoBehaviour
{
    [SerializeField] private RectTransform creditsContainer;
    [SerializeField] private CreditsEntry prefab_CreditEntry;
    [SerializeField] private CreditsEntry prefab_CreditTitle;
    [SerializeField] private CreditsData creditsData;
    [SerializeField] private GameObject prefab_Divider;
    [SerializeField] private AutoScroller autoScroller;

    private void OnEnable()
    {
        // Restarting on each enable makes the scroll begin from its starting point every time the
        // credits are shown.
        autoScroller.Restart();
    }

    private void Start()
    {
        for (int i = 0; i < creditsData.credits.Length; i++)
        {
            // For example, a role with two names and no image matches neither of the first two
            // tests, so it becomes a normal entry.
            if(creditsData.credits[i].names.Length == 0 && creditsData.credits[i].image == null && creditsData.credits[i].role.IsEmpty)
            {
                Instantiate(prefab_Divider, creditsContainer);
            }
            else if(creditsData.credits[i].image != null || creditsData.credits[i].names.Length == 0)
            {
                Instantiate(prefab_CreditTitle, creditsContainer).Init(creditsData.credits[i]);
            }
            else
            {
                Instantiate(prefab_CreditEntry, creditsContainer).Init(creditsData.credits[i]);
            }
        }
    }
}

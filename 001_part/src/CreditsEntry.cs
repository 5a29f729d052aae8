/*
 * Fills one credits block: the localized role heading, an optional sprite shown at its native
 * size, and one spawned name element per name, in array order.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CreditsEntry : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_Role;
    [SerializeField] private RectTransform namesContainer;
    [SerializeField] private CreditName prefab_CreditName;
    [SerializeField] private Image image;

    public void Init(CreditRole creditRole)
    {
        text_Role.text = creditRole.role.GetLocalizedString();

        if (creditRole.image != null)
        {
            image.sprite = creditRole.image;
            image.SetNativeSize();
        }
        else if (image != null)
        {
            image.gameObject.SetActive(false);
        }

        // An empty names array leaves only the heading and the image.
        for (int i = 0; i < creditRole.names.Length; i++)
        {
            Instantiate(prefab_CreditName, namesContainer).SetName(creditRole.names[i]);
        }
    }
}

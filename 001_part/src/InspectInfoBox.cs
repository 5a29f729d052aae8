/*
 * Shows or hides a box with inspection text and the inspect type's icon, animating it in and out.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InspectInfoBox : MonoBehaviour
{
    [SerializeField]
    GameObject visuals;

    [SerializeField]
    AnimationGroup animations;

    [SerializeField]
    Image image_Icon;

    [SerializeField]
    TextMeshProUGUI text_Info;

    private void Awake()
    {
        visuals.SetActive(false);
    }

    public void OnHoverOverInspectArea(string text, InspectTypeData inspectType)
    {
        // Same content as shown: reveal it if hidden, otherwise snap any running animation to its
        // end so the box stays fully shown without replaying.
        if (text_Info.text == text && image_Icon.sprite == inspectType.icon)
        {
            if (!visuals.activeInHierarchy)
            {
                visuals.SetActive(true);
                animations.AnimateIn();
            }
            else
            {
                animations.Cancel();
                animations.GoToEnd();
            }
            
            return;
        }

        if (!visuals.activeInHierarchy)
        {
            visuals.SetActive(true);
        }

        text_Info.text = text;
        image_Icon.sprite = inspectType.icon;
        animations.AnimateIn();
    }

    public void OnExitInspectArea()
    {
        // Visuals are deactivated only after the out animation finishes.
        animations.AnimateOut(()=>visuals.SetActive(false));
    }
}

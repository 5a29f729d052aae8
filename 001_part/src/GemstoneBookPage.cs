/*
 * Shows one gemstone: its localized title, discipline and descriptions, plus its sketch resized to
 * the sprite's native size. DisplayEmpty instead hides the page visuals for a page that has no
 * gemstone.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GemstoneBookPage : MonoBehaviour
{
    [SerializeField] private GameObject pageVisuals;
    [SerializeField] private TextMeshProUGUI text_Title;
    [SerializeField] private TextMeshProUGUI text_Discipline;
    [SerializeField] private Image image_Sketch;
    [SerializeField] private TextMeshProUGUI text_PhysicalDescription;
    [SerializeField] private TextMeshProUGUI text_Description;

    public void BuildPage(GemstoneData gemstoneData)
    {
        text_Title.text = gemstoneData.gemstoneName.GetLocalizedString();
        text_Discipline.text = gemstoneData.thaumicDiscipline.GetLocalizedString();
        text_PhysicalDescription.text = gemstoneData.physicalDescription.GetLocalizedString();
        text_Description.text = gemstoneData.description.GetLocalizedString();
        image_Sketch.sprite = gemstoneData.sprite;
        image_Sketch.SetNativeSize();
    }

    public void DisplayEmpty()
    {
        pageVisuals.SetActive(false);
    }
}

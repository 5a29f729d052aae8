/*
 * Shows up to two plant-requirement labels for a set of event options, joined by an "or" label
 * when there are two. Only options of type PlantRequired count: the first fills label one, the
 * second fills label two, and any after that are ignored.
 */
using UnityEngine;

public class LabelsSection : MonoBehaviour
{
    public PlantLabel plantLabel1;
    public PlantLabel plantLabel2;
    public GameObject orLabel;

    public void UpdateDisplay(EventOption[] options)
    {
        plantLabel1.gameObject.SetActive(false);
        plantLabel2.gameObject.SetActive(false);
        orLabel.gameObject.SetActive(false);

        // Counts PlantRequired options seen so far, not array positions. For options [other,
        // PlantRequired A, PlantRequired B], A goes to label one and B to label two, with the "or"
        // label shown.
        int index = 0;

        for (int i = 0; i < options.Length; i++)
        {
            //check type is PlantRequired
            if (options[i].optionType == EventOptionType.PlantRequired)
            {
                index++;

                //then check how many plant options there are

                //if only 1 option (and it's PlantRequired type)
                if (index == 1)
                {
                    plantLabel1.gameObject.SetActive(true);

                    if (options[i].displayPlantName)
                    {
                        plantLabel1.UpdateLabel(options[i].plantRequired.localisedPlantName);
                    }
                    else
                    {
                        // A plant whose name should not be shown gets a placeholder instead.
                        plantLabel1.UpdateLabel("???");
                    }
                }
                //if there are 2 options
                else if (index == 2)
                {
                    plantLabel2.gameObject.SetActive(true);
                    orLabel.gameObject.SetActive(true);

                    if (options[i].displayPlantName)
                    {
                        plantLabel2.UpdateLabel(options[i].plantRequired.localisedPlantName);
                    }
                    else
                    {
                        plantLabel2.UpdateLabel("???");
                    }
                }
            }
        }
    }

    public void Hide()
    {
        plantLabel1.gameObject.SetActive(false);
        plantLabel2.gameObject.SetActive(false);
        orLabel.gameObject.SetActive(false);
    }
}

/*
 * Renders one character visit as child objects: required named triggers near the top, then the
 * visit number, the character and the dialogue, then each option's required plant, set triggers
 * and rewards. visitNumber and dayNumber are 1-based and are turned into zero-based indices for
 * the plant and reward displays, so their received-at checks line up with this visit.
 */
using UnityEngine;
using UnityEngine.UI;

public class MyEditor_Visit : MonoBehaviour
{
    public Text text_VisitNumber;
    public MyEditor_Character character;
    public Text text_Dialogue;
    public GameObject plantRequiredPrefab;
    public GameObject rewardsPrefab;
    public GameObject arrowPrefab;
    public GameObject labelPrefab;


    public void SetVisit(VisitData visitData, int visitNumber, int dayNumber)
    {
        if (visitData.requiredTriggers.Length > 0)
        {
            GameObject labelObj = Instantiate(labelPrefab, this.transform);
            labelObj.GetComponent<MyEditor_Label>().SetText("Required Triggers:");
            labelObj.GetComponent<MyEditor_Label>().SetColour(MyEditor.triggerColour);
            // The header goes to sibling index 2 and the trigger labels to 3 + i, so triggers at
            // positions 0 and 1 go to indices 3 and 4. Only NamedTrigger entries get a label, but
            // the position still uses the loop index.
            labelObj.transform.SetSiblingIndex(2);
            for (int i = 0; i < visitData.requiredTriggers.Length; i++)
            {
                if (visitData.requiredTriggers[i].triggerType == TriggerType.NamedTrigger)
                {
                    GameObject triggerLabel = Instantiate(labelPrefab, this.transform);
                    triggerLabel.GetComponent<MyEditor_Label>().SetText(visitData.requiredTriggers[i].namedTrigger.ToString() + (visitData.requiredTriggers[i].triggerMustNotBeSet ? ": NOT SET" : ""));
                    triggerLabel.GetComponent<MyEditor_Label>().SetColour(MyEditor.triggerColour);
                    triggerLabel.transform.SetSiblingIndex(3 + i);
                }
            }


        }



        this.text_VisitNumber.text = "Visit " + visitNumber;
        
        // A null character leaves the character display untouched.
        if (visitData.character != null)
        {
            character.SetCharacter(visitData.character);
        }




        // The dialogue starts with an empty line, and each dialogue line ends in a newline, so two
        // lines A and B give "\nA\nB\n".
        string dialogue = "\n";
        // Dialogue
        for (int i = 0; i < visitData.visitDialogue.lines.Length; i++)
        {
            dialogue += visitData.visitDialogue.lines[i].line;
            dialogue += "\n";
        }
        this.text_Dialogue.text = dialogue;



        // With two or more options, a CHOICE header appears and each option is numbered from 1. A
        // single option gets no labels.
        if (visitData.options.Length > 1)
        {
            GameObject choiceLabelObj = Instantiate(labelPrefab, this.transform);
            choiceLabelObj.GetComponent<MyEditor_Label>().SetText("CHOICE");
        }

        for (int i = 0; i < visitData.options.Length; i++)
        {
            if (visitData.options.Length > 1)
            {
                GameObject choiceLabelObj = Instantiate(labelPrefab, this.transform);
                choiceLabelObj.GetComponent<MyEditor_Label>().SetText("Option " + (i + 1));
            }



            if (visitData.options[i].optionType == EventOptionType.PlantRequired)
            {
                GameObject plantRequiredObj = Instantiate(plantRequiredPrefab, this.transform);
                // Subtracting 1 turns the 1-based numbers into the zero-based indices that
                // MyEditor_Plant compares with; for example, day 2, visit 1 becomes indices 1 and
                // 0.
                plantRequiredObj.GetComponentInChildren<MyEditor_Plant>().SetPlant(visitData.options[i].plantRequired, dayNumber - 1, visitNumber - 1);

                // For an elixir, each recipe ingredient is also shown as a required plant with the
                // same indices, so each ingredient gets its own received-at check.
                if (visitData.options[i].plantRequired is ElixirData)
                {
                    ElixirData elixirData = visitData.options[i].plantRequired as ElixirData;
                    for (int j = 0; j < elixirData.recipe.Length; j++)
                    {
                        GameObject recipePlantObj = Instantiate(plantRequiredPrefab, this.transform);
                        recipePlantObj.GetComponentInChildren<MyEditor_Plant>().SetPlant(elixirData.recipe[j], dayNumber - 1, visitNumber - 1);
                    }
                }
            }



            if (visitData.options[i].triggersToSet.Length > 0)
            {
                GameObject arrowObj = Instantiate(arrowPrefab, this.transform);

                for (int j = 0; j < visitData.options[i].triggersToSet.Length; j++)
                {
                    GameObject triggerLabel = Instantiate(labelPrefab, this.transform);
                    triggerLabel.GetComponent<MyEditor_Label>().SetColour(MyEditor.triggerColour);
                    triggerLabel.GetComponent<MyEditor_Label>().SetText("Trigger set: " + visitData.options[i].triggersToSet[j].ToString());
                }
            }

            if (visitData.options[i].rewards.RequiresRewardDisplay())
            {
                GameObject arrowObj = Instantiate(arrowPrefab, this.transform);

                GameObject rewardsObj = Instantiate(rewardsPrefab, this.transform);
                rewardsObj.GetComponent<MyEditor_Rewards>().AddRewards(visitData.options[i].rewards, dayNumber - 1, visitNumber - 1);

                // Drawer rewards go into the same rewards object, after the option's own rewards.
                // They are added only for options whose own rewards need displaying, so with
                // several such options they are added once per option.
                if (visitData.canOpenDrawerAfterVisit)
                {
                    MyEditor editor = FindObjectOfType<MyEditor>();
                    rewardsObj.GetComponent<MyEditor_Rewards>().AddRewards(editor.drawerRewards, dayNumber - 1, visitNumber - 1);
                }
            }
        }

    }
}

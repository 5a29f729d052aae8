/*
 * Shows the prologue text for a 1-based day number, so day 1 reads prologue[0].
 */
using UnityEngine;
using UnityEngine.UI;

public class MyEditor_Prologue : MonoBehaviour
{
    public AllCharacterVisits allVisits;
    public Text text_Body;

    public void SetDay(int dayNo)
    {
        text_Body.text = this.allVisits.prologue[dayNo - 1];// Prologues are not zero-based
    }
}

/*
 * Shows the prologue text for one day and lets the player switch between the days reached so far,
 * using moon buttons or the gamepad shoulder buttons. Start hides the buttons past
 * PlayerData.instance.currentDayIndex and shows the current day without animation. Each later
 * selection shrinks the old button and grows the new one, slides the vertical line under it, and
 * fades the text out, swaps it and fades it back in. currentSelectionIndex is shared by clicks and
 * gamepad steps.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using TMPro;
using NormeRio.Localization;

public class PrologueDisplay : MonoBehaviour
{
    public GameObject moonButtonsContainer;
    public GameObject vertLine;
    public GameObject[] moonButtons;
    public Sprite[] moons;
    public AllCharacterVisits allVisits;

    public TextMeshProUGUI text_Story;
    float smallScale = 0.5f;

    int currentSelectionIndex = 0;

    UnityAction[] clickActions;

    private void OnEnable()
    {
        // Listeners
        clickActions = new UnityAction[moonButtons.Length];
        for(int i = 0; i < moonButtons.Length; i++)
        {
            // Copy the loop variable so each lambda keeps its own index; capturing i would give
            // every button moonButtons.Length.
            int index = i;
            clickActions[i] = () => OnClicked(index);
            // The delegates are kept in clickActions so OnDisable can remove these same instances;
            // a new lambda would not match.
            moonButtons[i].GetComponent<Button>().onClick.AddListener(clickActions[i]);
        }
       
    }

    private void OnDisable()
    {
        if (clickActions == null)
        {
            return;
        }

        for(int i = 0; i < moonButtons.Length && i < clickActions.Length; i++)
        {
            moonButtons[i].GetComponent<Button>().onClick.RemoveListener(clickActions[i]);
        }
    }

    void OnClicked(int i)
    {
        DisplayDay(i, false);
    }

    // Start is called before the first frame update
    void Start()
    {
        // On day 0 there is nothing to pick between, so the whole selector is hidden.
        if(PlayerData.instance.currentDayIndex <= 0)
        {
            moonButtonsContainer.gameObject.SetActive(false);
           
        }

        for (int i = 0; i < moonButtons.Length; i++)
        {
            if (i > PlayerData.instance.currentDayIndex)
            {
                moonButtons[i].SetActive(false);
                continue;
            }

            moonButtons[i].GetComponent<Image>().sprite = moons[i];
            moonButtons[i].transform.localScale = new Vector3(smallScale, smallScale, smallScale);


        }

        DisplayDay(PlayerData.instance.currentDayIndex, true);
    }

    void DisplayDay(int day, bool immediate = false)
    {
        // Keeps gamepad steps inside 0..currentDayIndex; at index 0, MoveLeft passes -1 and
        // nothing changes.
        if (day > PlayerData.instance.currentDayIndex || day < 0)
        {
            return;
        }

        float scaleTime = 0.4f;
        LeanTween.scale(moonButtons[currentSelectionIndex], new Vector3(smallScale, smallScale, smallScale), scaleTime);

        currentSelectionIndex = day;

        float scale = 1;
        LeanTween.scale(moonButtons[day], new Vector3(scale,scale,scale), scaleTime);

        if (immediate)
        {
            Vector3 pos = vertLine.transform.position;
            pos.x = moonButtons[day].transform.position.x;
            vertLine.transform.position = pos;
            SetPrologueText(day);
        }
        else
        {
            LeanTween.moveX(vertLine, moonButtons[day].transform.position.x, scaleTime);
            // Stops an earlier fade on this object, so rapid selections don't leave several tweens
            // writing the text colour.
            LeanTween.cancel(gameObject);
            // Start again from full opacity, even if an interrupted fade had left the text partly
            // transparent.
            Color orig = text_Story.color;
            orig.a = 1;
            text_Story.color = orig;
            Color final = orig;
            final.a = 0;

            // Fades alpha 1 to 0 over 0.4 s and back. Completing on repeat lets SetPrologueText
            // run at the turn, while the text is invisible.
            LeanTween.value(gameObject, orig, final, scaleTime).setLoopPingPong(1).setOnUpdate(UpdateColor).setOnComplete(()=> SetPrologueText(day)).setOnCompleteOnRepeat(true);
        }
       
    }

   

    void SetPrologueText(int day)
    {
        // Uses day as a direct index, so phrases_prologue needs an entry for each day up to
        // currentDayIndex.
        text_Story.text = LocalizationService.GetPhraseTranslation(allVisits.phrases_prologue[day]);
    }
    void UpdateColor(Color color)
    {
        text_Story.color = color;
    }

    // Update is called once per frame
    void Update()
    {
        if (Gamepad.current != null )
        { 
            if(Gamepad.current.rightShoulder.wasPressedThisFrame)
            {
                MoveRight();
            }
            else if (Gamepad.current.leftShoulder.wasPressedThisFrame)
            {
                MoveLeft();
            }
        }
    }


    void MoveRight()
    {
        DisplayDay(currentSelectionIndex + 1);
    }

    void MoveLeft()
    {
        DisplayDay(currentSelectionIndex - 1);
    }


}

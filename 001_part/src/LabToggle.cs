/*
 * Opens and closes the lab view on each button click, ignoring clicks while Lab reports a brew in
 * progress. Opening records the visit in player data, hides the lab tutorial and the character
 * event, and animates the listed objects out. Closing empties every lab slot, shows the character
 * again and animates the objects back in.
 */
using UnityEngine;
using UnityEngine.UI;

public class LabToggle : MonoBehaviour
{
    public Lab lab;
    public CharacterEvent characterEvent;
    public EntryAnimBase[] anims;

    private Button btn;

    public GameObject labTutorial;

    /// <summary>
    /// False means closed, so the first accepted click opens the lab.
    /// </summary>
    private bool toggled = false;

    void Start()
    {
        labTutorial.SetActive(!PlayerData.instance.labHasBeenVisited);
    }

    void OnEnable()
    {
        if (btn == null)
        {
            btn = GetComponent<Button>();
        }
        btn.onClick.AddListener(OnClick);
    }

    void OnDisable()
    {
        btn.onClick.RemoveListener(OnClick);
    }

    void OnClick()
    {
        if (lab.brewingInProgress)
            return;

        toggled = !toggled;

        lab.SetVisible(toggled);

        if (toggled == true)
        {
            OnLabVisited();
            characterEvent.Hide();
            
            for (int i = 0; i < anims.Length; i++)
            {
                anims[i].AnimateOut();
            }
        }
        else
        {
            lab.EmptyAllSlots();
            characterEvent.Show();

            for (int i = 0; i < anims.Length; i++)
            {
                anims[i].AnimateIn();
            }
        }

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.labMove);
    }

    void OnLabVisited()
    {
        PlayerData.instance.labHasBeenVisited = true;

        labTutorial.SetActive(false);
    }
}

/*
 * Opens a secret drawer when a row of AnimatedButtons shows the right values. After any press, it
 * compares every button's value with the code entry at the same index. A full match opens the
 * drawer, plays each button's completion effect and a sound, and awards an achievement.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonSequenceChecker : MonoBehaviour
{
    public DeskDrawer secretDrawer;
    public List<AnimatedButton> buttons;
    
    int[] code = new int[]{2,3,0,5,1};
    
    private void OnEnable()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].onPressed += OnButtonPressed;
        }
    }

    

    private void OnDisable()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].onPressed -= OnButtonPressed;
        }
    }

    private void OnButtonPressed()
    {
        if (CodeIsCorrect())
        {
            OnSuccess();
        }
    }

    /// <summary>
    /// Returns false at the first mismatch, since button i must report code[i].
    /// </summary>
    private bool CodeIsCorrect()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i].GetValue() != code[i])
            {
                return false;
            }
        }

        return true;
    }

    private void OnSuccess()
    {
        Debug.Log("Success!");
        secretDrawer.SetOpen(true);
        GlowAll();
        
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.onOpenSecretDrawer);
        
        
        SteamAchievements.AwardAchievement("Secrets");
    }

    private void GlowAll()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            buttons[i].PlayOnComplete();
        }
    }
}

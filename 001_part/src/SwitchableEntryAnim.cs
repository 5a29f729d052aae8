/*
 * Serializable pair of entry animations whose anim and gameObject accessors always return the
 * standalone one, never anim_Switch.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class SwitchableEntryAnim
{
    [SerializeField]
    private EntryAnimBase anim_Standalone;

    [SerializeField]
    private EntryAnimBase anim_Switch;

    public EntryAnimBase anim
    {
        get
        {
            return anim_Standalone;
        }
    }

    public GameObject gameObject
    {
        get
        {
            return anim.gameObject;
        }
    }
}

/*
 * Holds the language toggles in an inspector array; Start does no work.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageSelect : MonoBehaviour
{
    public LanguageToggle_Mine[] toggles;

    Dictionary<string, LanguageToggle_Mine> toggles_Dict = new Dictionary<string, LanguageToggle_Mine>();

    void Start()
    {
    }
}

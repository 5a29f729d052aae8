/*
 * A serializable text helper that puts a control-specific localized string wherever the main
 * localized text contains an "<input>" tag. The first GetString call copies the scheme and string
 * pairs into a dictionary. After that, the current control scheme picks the insert: the generic
 * gamepad string under the gamepad scheme, otherwise the mouse-and-keyboard string. If no matching
 * string exists, the main text is returned without replacement.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

[System.Serializable]
public class InputDependentString
{
    [SerializeField] private LocalizedString mainString;
    [SerializeField] private ItemWithControlScheme<LocalizedString>[] inputStrings;

    Dictionary<SystemSpecificControlScheme, LocalizedString> dict_InputStrings;

    private LocalizedString inputString
    {
        get
        {
            if(InputManager.currentControlScheme == ControlScheme.gamepadScheme)
            {
                return gamepadInputString;
            }

            // Touch falls back to the mouse-and-keyboard string, giving the same result as the
            // final case below.
            if(InputManager.currentControlScheme == ControlScheme.touchScheme)
            {
                if(dict_InputStrings.ContainsKey(SystemSpecificControlScheme.MouseAndKeyboard))
                {
                    return dict_InputStrings[SystemSpecificControlScheme.MouseAndKeyboard];
                }
                else
                {
                    return null;
                }
            }
            
            if(dict_InputStrings.ContainsKey(SystemSpecificControlScheme.MouseAndKeyboard))
            {
                return dict_InputStrings[SystemSpecificControlScheme.MouseAndKeyboard];
            }
            else
            {
                return null;
            }
        }
    }

    private LocalizedString gamepadInputString
    {
        get
        {
            // This getter checks for a null dictionary itself, while the branches above rely on
            // GetString having built it first.
            if(dict_InputStrings != null && dict_InputStrings.ContainsKey(SystemSpecificControlScheme.GenericGamepad))
            {
                return dict_InputStrings[SystemSpecificControlScheme.GenericGamepad];
            }

            return null;
        }
    }

    private void BuildDict()
    {
        dict_InputStrings = new Dictionary<SystemSpecificControlScheme, LocalizedString>();
        for(int i = 0; i < inputStrings.Length; i++)
        {
            // Dictionary.Add throws when two entries name the same control scheme, so each scheme
            // may appear at most once in the array.
            dict_InputStrings.Add(inputStrings[i].controlScheme, inputStrings[i].item);
        }
    }

    public string GetString()//Use tags in string denoted with <input> where you want to put the input string
    {
        if(dict_InputStrings == null)
        {
            BuildDict();
        }

        if(inputString != null)
        {
            // Every tag is replaced. For example, main text "Press <input> to jump" with gamepad
            // text "A" yields "Press <b>A</b> to jump".
            return mainString.GetLocalizedString().Replace("<input>", "<b>" + inputString.GetLocalizedString() + "</b>"); //Inserts the input string into the string with the tag
        }
        else
        {
            return mainString.GetLocalizedString();
        }
    }
}

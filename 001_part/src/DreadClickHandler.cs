/*
 * On click, shows the localized dread tooltip as narration and plays the earn-dread sound.
 */
using UnityEngine;
using UnityEngine.Localization;

public class DreadClickHandler : ButtonClickHandler {

    [SerializeField] LocalizedString dreadTooltip;

    protected override void OnClick () {
        NarrationHandler.AddNarration(LocalizationHandler.GetLocalizedString(dreadTooltip));
        SoundManager.PlaySingle(SoundManager.Instance.sfx.earnDread, 1, false);
    }

}

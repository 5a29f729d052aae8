using UnityEngine;

/// <summary>
/// Gives a hint for what the player is doing: for the item the current event asks for, the vault's
/// next hint while that item is in a vault, else the item's hints whose triggers are set; with no
/// item asked for, the older map event's hint. The hint is narrated with the hint sound, counts as
/// a used hint and is kept by the repeat button. Each click gives the next of the item's hints; the
/// reset events start them over.
/// </summary>
public class HintButton : ButtonClickHandler
{
    [SerializeField] private CharacterEvent characterEvent;
    [SerializeField] private MapEvent mapEvent;
    [SerializeField] private VaultItemArea[] vaultItemAreas;
    [SerializeField] private RepeatHintButton repeatHintButton;
    [SerializeField] private GameEvent resetHintActionEvent;
    [SerializeField] private GameEvent OnResetHintButtonEvent;

    TriggerableHints currentHints;
    int hintsGiven;

    protected override void OnEnable()
    {
        base.OnEnable();
        resetHintActionEvent.onRaised += ResetHints;
        OnResetHintButtonEvent.onRaised += ResetHints;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        resetHintActionEvent.onRaised -= ResetHints;
        OnResetHintButtonEvent.onRaised -= ResetHints;
    }

    void ResetHints()
    {
        currentHints = null;
        hintsGiven = 0;
    }

    protected override void OnClick()
    {
        string hint = GetHint();
        if (string.IsNullOrEmpty(hint))
            return;

        NarrationHandler.AddNarration(hint);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.hint);
        PlayerData.currentSave.hasUsedHint = true;
        repeatHintButton.SetLastHint(hint);
    }

    string GetHint()
    {
        // The panel holds its requirement until the right item is used.
        ItemRequiredEvent itemRequired = null;
        if (characterEvent.eventIsActive)
            itemRequired = characterEvent.itemRequiredPanel.GetItemRequired1();
        else if (mapEvent.eventIsActive)
            itemRequired = mapEvent.itemRequiredPanel.GetItemRequired1();

        if (itemRequired == null)
            return mapEvent.GetHint();

        if (itemRequired.blockHints)
            return null;

        for (int i = 0; i < vaultItemAreas.Length; i++)
        {
            if (vaultItemAreas[i].ItemIsInVault(itemRequired.item))
                return vaultItemAreas[i].GetNextHint();
        }

        // Scans from the last hints down, as MapEvent.GetHint does; after the last of them is
        // given it repeats.
        for (int i = itemRequired.triggerableHints.Length - 1; i >= 0; i--)
        {
            TriggerableHints hints = itemRequired.triggerableHints[i];
            if (!PlayerData.currentSave.TriggersSet(hints.requiredTriggers))
                continue;

            if (hints != currentHints)
            {
                currentHints = hints;
                hintsGiven = 0;
            }
            return LocalizationHandler.GetLocalizedString(hints.hints[Mathf.Min(hintsGiven++, hints.hints.Length - 1)]);
        }

        return null;
    }
}

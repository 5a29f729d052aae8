using UnityEngine;

/// <summary>
/// Tries the vault's clock buttons against its solution: the right pattern opens the vault, any
/// other is refused. The buttons take their saved states when a vault is shown.
/// </summary>
public class TestVaultSolutionButton : ButtonClickHandler
{
    [SerializeField] private VaultClockButton[] clockButtons;

    private Vault vault;

    public void Setup(Vault _vault)
    {
        vault = _vault;

        bool[] configuration = vault.setup.buttonConfiguration;
        for (int i = 0; i < clockButtons.Length; i++)
            clockButtons[i].Init(i < configuration.Length && configuration[i]);
    }

    public void SaveButtonSetup()
    {
        if (vault == null)
            return;

        bool[] configuration = vault.setup.buttonConfiguration;
        for (int i = 0; i < clockButtons.Length && i < configuration.Length; i++)
            configuration[i] = clockButtons[i].isOn;
    }

    protected override void OnClick()
    {
        if (vault == null || vault.setup.isOpen)
            return;

        SaveButtonSetup();

        if (vault.IsSolution(vault.setup.buttonConfiguration))
        {
            vault.Open();
            SoundManager.PlaySingle(SoundManager.Instance.sfx.vaultSolutionSuccess, 1f);
        }
        else
        {
            SoundManager.PlaySingle(SoundManager.Instance.sfx.locked, 1f);
        }
    }
}

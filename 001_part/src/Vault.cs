using UnityEngine;

/// <summary>
/// One vault behind a portal: how its display looks, the button pattern that opens it, and its
/// saved state. Opening it sets its trigger and shows what it holds.
/// </summary>
public class Vault : MonoBehaviour
{
    public bool isHeartChamberVault;
    public Sprite sprite_Window;
    public Sprite sprite_GoldBorder;
    public bool foliageIsVisible;

    [SerializeField] private string vaultID;
    [SerializeField] private bool[] solution = new bool[12];
    [SerializeField] private NamedTrigger trigger_Opened;
    [SerializeField] private GameObject[] activeWhenOpen;

    /// <summary>
    /// The saved button layout and open state, kept in the save under this vault's ID.
    /// </summary>
    public VaultSetup setup => PlayerData.currentSave.GetVaultSetup(vaultID);

    public void OnActivated()
    {
        UpdateOpenObjects();
    }

    public bool IsSolution(bool[] buttonConfiguration)
    {
        if (buttonConfiguration.Length != solution.Length)
            return false;

        for (int i = 0; i < solution.Length; i++)
        {
            if (buttonConfiguration[i] != solution[i])
                return false;
        }

        return true;
    }

    public void Open()
    {
        setup.isOpen = true;
        if (trigger_Opened != null)
            trigger_Opened.Set();

        UpdateOpenObjects();
    }

    private void UpdateOpenObjects()
    {
        bool isOpen = setup.isOpen;
        for (int i = 0; i < activeWhenOpen.Length; i++)
            activeWhenOpen[i].SetActive(isOpen);
    }
}

/*
 * Sets up the shared vault view for one vault. Heart chamber vaults hide both the window image and
 * the portal; other vaults show their own window sprite. The border sprite and foliage come from
 * the vault, and then the vault and its solution button are set up.
 */
using UnityEngine;
using UnityEngine.UI;
public class VaultDisplayHandler : MonoBehaviour
{
    [SerializeField] private TestVaultSolutionButton vaultButton;
    [SerializeField] private GameObject foliage;
    [SerializeField] private Image image_Window;
    [SerializeField] private Image image_GoldBorder;
    [SerializeField] private GameObject portal;

    public void ActivateVault(Vault vault)
    {
        portal.SetActive(!vault.isHeartChamberVault);
        
        if (vault.isHeartChamberVault)
        {
            image_Window.gameObject.SetActive(false);
        }
        else
        {
            image_Window.gameObject.SetActive(true);
            image_Window.sprite = vault.sprite_Window;
        }
        
        image_GoldBorder.sprite = vault.sprite_GoldBorder;
        foliage.SetActive(vault.foliageIsVisible);
        vault.OnActivated();

        vaultButton.Setup(vault);
    }
    
    /// <summary>
    /// Leaving the vault saves the solution button's current setup.
    /// </summary>
    public void OnExitVault()
    {
        vaultButton.SaveButtonSetup();
    }
}

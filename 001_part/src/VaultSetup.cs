/*
 * Serializable vault state: twelve button flags, all false initially, and closed.
 */
using UnityEngine;

[System.Serializable]
public class VaultSetup
{
    public bool[] buttonConfiguration;
    public bool isOpen;

    public VaultSetup()
    {
        buttonConfiguration = new bool[12];
        isOpen = false;
    }
}

/*
 * Loads the two timers' token counts from PlayerData on Awake and writes them back every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TokenTracker : MonoBehaviour
{
    public EventTimer dread;
    public EventTimer explore;

    private void Awake()
    {
        Load();
    }

    private void Update()
    {
        Save();
    }

    void Save()
    {
        PlayerData.instance.currentDreadTokens = dread.currentTokens;
        PlayerData.instance.currentExploreTokens = explore.currentTokens;
    }

    void Load()
    {
        dread.currentTokens = PlayerData.instance.currentDreadTokens;
        explore.currentTokens = PlayerData.instance.currentExploreTokens;
    }
}

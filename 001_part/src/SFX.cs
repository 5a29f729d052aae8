using UnityEngine;

[CreateAssetMenu()]
public class SFX : ScriptableObject
{
    [Header("Music")]
    public AudioClip mainTheme;
    public AudioClip finaleLoop;
    public AudioClip finaleLoop2;
    public AudioClip diaryLoop;
    public AudioClip endingTheme;
    public AudioClip rainAmbience;
    /// <summary>
    /// Array fields are used through GetRandom and must hold at least one clip. Random.Range with
    /// two ints excludes the top value, so an empty array throws.
    /// </summary>
    public AudioClip[] thunder;

    [Header("UI")]
    public AudioClip buttonClick;
    public AudioClip buttonOver;
    public AudioClip introAppear;
    public AudioClip introWhoosh;
    public AudioClip volumeBeep;
    public AudioClip settingsWhoosh;
    public AudioClip charBiosWhoosh;
    public AudioClip getScrap;
    public AudioClip hint;
    public AudioClip logoStart;
    public AudioClip logoAppear;

    [Header("Gameplay")]
    public AudioClip[] pageTurns;
    public AudioClip bookOpen;
    public AudioClip bookClose;
    public AudioClip bookDrop;
    public AudioClip drawerOpen;
    public AudioClip drawerClose;
    public AudioClip mapOpen;
    public AudioClip mapClose;
    public AudioClip woodenBoxOpen;
    public AudioClip letterPullOut;
    public AudioClip letterOpen;
    public AudioClip envelopeOpen;
    public AudioClip putItemAway;
    public AudioClip putItemAway_Solid;
    public AudioClip putPlantAway;
    public AudioClip getItemOut;
    public AudioClip getItemOut_Solid;
    public AudioClip wateringCanLoop;
    public AudioClip putWateringCanAway;
    public AudioClip deskBell;
    public AudioClip addPlantToSlot;
    public AudioClip useRightPlant;
    public AudioClip startViewer;
    public AudioClip inspectPlant;
    public AudioClip earnDread;
    public AudioClip woodScrape;
    public AudioClip labMove;
    public AudioClip elixirSuccess;
    public AudioClip elixirFailure;
    public AudioClip startExplore;
    public AudioClip cantExplore;
    public AudioClip earnExploreBurst;
    public AudioClip exploreReady;
    public AudioClip doExplore;
    public AudioClip leaveArea;
    public AudioClip writeDiary;
    public AudioClip writeLabel;
    public AudioClip finishLabel;
    public AudioClip openInspectArea;
    public AudioClip gotNewPlant;
    public AudioClip fieryWhoosh;
    public AudioClip characterEnter;
    public AudioClip characterExit;
    public AudioClip newSpeechBubble;
    public AudioClip onOpenSecretDrawer;
    public AudioClip clueCardSuccess;
    public AudioClip characterBioTransition;
    public AudioClip handcuffs;
    public AudioClip chomp;
    public AudioClip horrorStab;

    [Header("Cat")]
    public AudioClip catPurr1;
    public AudioClip catPurr2;

    [Header("EndOfDay")]
    public AudioClip onFlipCard;

    [Header("GameOver")]
    public AudioClip scrape;
    public AudioClip shatter;

    /// <summary>
    /// These fields sit after the GameOver header, so the inspector shows them under that heading.
    /// </summary>
    public AudioClip onTileFitSuccess;
    public AudioClip metalGateClose;

    public AudioClip locked;
    public AudioClip unlock;
    public AudioClip chainClank;
    public AudioClip rouletteSpin;
    public AudioClip[] keyWhooshes;

    public AudioClip GetPageTurn()
    {
        return GetRandom(pageTurns);
    }

    /// <summary>
    /// Picks uniformly. For example, with 3 clips the index is 0, 1 or 2.
    /// </summary>
    public AudioClip GetRandom(AudioClip[] clips)
    {
        return clips[Random.Range(0, clips.Length)];
    }
}

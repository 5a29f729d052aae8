/*
 * Holds every clip the game plays as one shared asset, so scripts reach sounds through a reference
 * to it, as SoundManager does through its sfx field, rather than each holding its own clips.
 * Single fields are fixed sounds, and array fields hold variants of one sound, one of which
 * GetRandom picks per call. The Header attributes only group fields in the Inspector, and nothing
 * in the code reads them. A field left unassigned in the asset is null, and SoundManager logs
 * clip.name before playing, so such a clip fails at that point.
 */
using UnityEngine;

/// <summary>
/// CreateAssetMenu with no arguments adds an entry under Assets &gt; Create named after the class,
/// which is how instances of this asset are made.
/// </summary>
[CreateAssetMenu()]
public class SFX : ScriptableObject
{
    /// <summary>
    /// Header draws a label above the next field in the Inspector, and the fields that follow
    /// appear under it until the next Header.
    /// </summary>
    [Header("Music")]
    public AudioClip mainTheme;
    public AudioClip finaleLoop;
    public AudioClip finaleLoop2;
    public AudioClip diaryLoop;
    public AudioClip endingTheme;
    public AudioClip rainAmbience;
    /// <summary>
    /// Arrays such as this one can be passed to GetRandom or SoundManager.PlayRandom, both of which
    /// index a random element and so need at least one entry.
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

    /// <summary>
    /// The fields after this heading, including locked, unlock and the key whooshes, show under
    /// GameOver in the Inspector because no other Header comes before Music and ambience.
    /// </summary>
    [Header("GameOver")]
    public AudioClip scrape;
    public AudioClip shatter;

    public AudioClip onTileFitSuccess;
    public AudioClip metalGateClose;

    public AudioClip locked;
    public AudioClip unlock;
    public AudioClip chainClank;
    public AudioClip rouletteSpin;
    public AudioClip[] keyWhooshes;

    [Header("Music and ambience")]
    public MusicTrackWithVariants[] mainThemes;
    public AudioClip ambience_GameOver;
    public AudioClip ambience_HeavyRain;
    public AudioClip ambience_LightRain;
    public AudioClip introMusic_Opening;
    public AudioClip music_BetweenDays;
    public AudioClip music_DiarySceneAndBeyond;
    public AudioClip music_GameOver;
    public AudioClip music_GameOver_Transition;
    public AudioClip music_MuseumOfHistory;
    public AudioClip music_MuseumOfHistoryVocalAlt;
    public AudioClip ravens_Intro1;
    public AudioClip ravens_Intro2;

    /// <summary>
    /// Like GameOver above, this heading groups every remaining field in the Inspector, whatever
    /// sound it holds.
    /// </summary>
    [Header("Shop")]
    public AudioClip[] XGet;
    public AudioClip[] applyDread;
    public AudioClip archwayLightUp;
    public AudioClip archwayLightUp2;
    public AudioClip bank;
    public AudioClip bank2;
    public AudioClip bookDrop_OnDesk;
    public AudioClip bookDrop_OnShelf;
    public AudioClip brokenClockCrunch;
    public AudioClip buttonAppear;
    public AudioClip cameraMove;
    public AudioClip candleLight_Titles;
    public AudioClip cardImpact;
    public AudioClip catPurr_CatReturned;
    public AudioClip characterBio_CharacterEnter;
    public AudioClip characterBio_NewEntry;
    public AudioClip circleWhoosh_GameOver;
    public AudioClip clockButtonPress;
    public AudioClip clockHandWhir;
    public AudioClip clockMoonShine;
    public AudioClip clockPendulumMove;
    public AudioClip clockRotate;
    public AudioClip clueCardComplete;
    public AudioClip clueCardComplete_Start;
    public AudioClip cupboardClose;
    public AudioClip cupboardLockFail;
    public AudioClip cupboardLockSuccess;
    public AudioClip cupboardOpen;
    /// <summary>
    /// cupboardWheelClicks, like the other arrays in this section, lets each click draw a different
    /// variant through a random pick.
    /// </summary>
    public AudioClip[] cupboardWheelClicks;
    public AudioClip deselectSeal;
    public AudioClip deskButtonPress;
    public AudioClip deskClose;
    public AudioClip deskClose_Impact;
    public AudioClip deskOpen;
    public AudioClip deskOpen_GoldGlimmer;
    public AudioClip deskReadyToOpen;
    /// <summary>
    /// The dice hit arrays are split by size, so a caller chooses the array and a random pick then
    /// varies the sound within it.
    /// </summary>
    public AudioClip[] diceHits_Large;
    public AudioClip[] diceHits_Med;
    public AudioClip[] diceHits_Singles;
    public AudioClip[] diceThrows;
    public AudioClip etherealKeyAppear;
    public AudioClip etherealKeyAppear2;
    public AudioClip etherealKeyDing;
    public AudioClip fireWhoosh_Titles_Small1;
    public AudioClip fireWhoosh_Titles_Small2;
    public AudioClip fireWhoosh_Titles_Small3;
    public AudioClip gameOverFail;
    public AudioClip gameOverStart;
    public AudioClip gameOverSuccess;
    public AudioClip gameOver_RollOut;
    public AudioClip[] heartBeats;
    public AudioClip introPaperWhoosh;
    public AudioClip introStinger;
    public AudioClip itemFound;
    public AudioClip itemFoundWhoosh;
    public AudioClip itemGive;
    public AudioClip itemIdentified;
    public AudioClip itemIdentifiedExit;
    public AudioClip itemInspectIn;
    public AudioClip itemInspectOut;
    public AudioClip itemRequiredAppear;
    public AudioClip jupiterEnter;
    public AudioClip jupiterRoll;
    public AudioClip keyInSlot;
    public AudioClip labelWhooshIn;
    public AudioClip labelWhooshOut;
    public AudioClip linePathComplete;
    public AudioClip linePathDraw;
    public AudioClip linePathReady;
    public AudioClip linePathStart;
    public AudioClip lockDice;
    public AudioClip lockedSectionOpen;
    public AudioClip lockedSectionUnlock;
    public AudioClip logoGoldify;
    public AudioClip logoIntro1;
    public AudioClip logoIntro2;
    public AudioClip magnifyingGlassWhoosh1;
    public AudioClip magnifyingGlassWhoosh2;
    public AudioClip magnifyingGlassWhoosh3;
    public AudioClip mainFireWhoosh_Titles;
    public AudioClip mapEventWhoosh;
    public AudioClip narrationIn;
    public AudioClip narrationOut;
    public AudioClip narrationUnroll;
    public AudioClip newPrologueEntry;
    public AudioClip[] paperSlides;
    public AudioClip[] pickUp_HardObject;
    public AudioClip[] pickUp_Paper;
    public AudioClip[] pickUp_Plant;
    public AudioClip plinthSuccess;
    public AudioClip[] putDown_HardObject;
    public AudioClip putDown_ItemSlot;
    public AudioClip[] putDown_OnWeighingScales;
    public AudioClip[] putDown_Paper;
    public AudioClip[] putDown_Pendant;
    public AudioClip[] putDown_Plant;
    public AudioClip[] putDown_SoftObject;
    public AudioClip sealFill_GameOver;
    public AudioClip secretCuboardEndMovementClosed;
    public AudioClip secretCuboardEndMovementOpened;
    public AudioClip secretCuboardWindUpDownScrape;
    public AudioClip selectSeal;
    public AudioClip settingToggle;
    public AudioClip shelvesMove;
    public AudioClip skullGet;
    public AudioClip softButtonClick;
    public AudioClip softButtonOver;
    public AudioClip unlockDice;
    public AudioClip unlockExplore;
    public AudioClip vaultButtonPress;
    public AudioClip vaultSolutionSuccess;
    public AudioClip weighingScaleChangeWeight;

    /// <summary>
    /// Shortcut for GetRandom(pageTurns). An empty or unassigned pageTurns array makes it throw.
    /// </summary>
    public AudioClip GetPageTurn()
    {
        return GetRandom(pageTurns);
    }

    /// <summary>
    /// Random.Range with int arguments excludes the maximum, so for a three-clip array the index is
    /// 0, 1 or 2, each equally likely. With zero clips the range collapses to 0 and indexing the
    /// empty array throws, and a null array throws before that.
    /// </summary>
    public AudioClip GetRandom(AudioClip[] clips)
    {
        return clips[Random.Range(0, clips.Length)];
    }
}

/*
 * Runs the game-over dice mini-game. It reacts to the DiceRoller roll events, moves hits (dice
 * showing face 0) onto the current side bar, and lets the player claim dice into the seal and bank
 * them. A roll start clears claims and tooltips. A finished roll either claims everything (all
 * faces equal), sends the paw to reroll the hit dice, or adds the hits to the active bar. A full
 * bar advances the bar index, and filling the last bar ends the game. Banking clears the active
 * bar and wins once the seal is complete. The save's difficulty modifier rises on failure, falls
 * on success, and sets the seal's slot count.
 */
using Febucci.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.UI;

public class DiceMiniGameManager : MonoBehaviour
{
    [SerializeField] private Color[] tintColours;
    [SerializeField] private Image[] tintableSections;

    [SerializeField] private LocalizedString narration_GameOver;

    [Header("Tooltips")]
    [SerializeField] private TooltipData tooltip_Dice;
    [SerializeField] private GameObject prefab_DiceLockTooltip;
    [SerializeField] private Transform diceLockTooltipContainer;
    [SerializeField] private TooltipData tooltip_Death;
    [SerializeField] private TooltipData tooltip_Wild;
    [SerializeField] private TooltipData tooltip_Seal;

    [Space]
    [SerializeField] private GameObject resetButton;
    [SerializeField] private GameObject continueButton;
    [SerializeField] private Seal seal;
    [SerializeField] private GameObject rollButton;
    [SerializeField] private Button button_Bank;
    [SerializeField] private GameObject[] toSetActiveOnComplete;
    [SerializeField] private AnimationGroup anims_MovePieces;
    [SerializeField] private SimpleAnimation anim_MoveSealUp;
    [SerializeField] private Rotator[] rotatorsToRotateOnComplete;
    [SerializeField] private GameObject trails;

    [Space]
    [SerializeField] private DiceRoller diceRoller;
    [SerializeField] private JupitersPawAnimator jupitersPaw;

    [Space]
    [SerializeField] private GameObject planchette;
    [SerializeField] private SimpleAnimation anim_PlanchetteBounce;
    [SerializeField] private SimpleAnimation anim_PlanchetteEnter;

    [Space]
    [SerializeField] private GameOverSideBar[] sideBars;

    // State
    private int currentActiveSideBarIndex;
    /// <summary>
    /// The index is clamped, so after the last bar fills (index equal to Length) this still returns
    /// the last bar. For example, with 3 bars an index of 3 gives sideBars[2].
    /// </summary>
    private GameOverSideBar currentActiveSideBar => sideBars[Mathf.Min(currentActiveSideBarIndex, sideBars.Length - 1)];

    /// <summary>
    /// Counts rolls that produced exactly two hits. Each one adds 10 to the chance that a two-hit
    /// roll triggers a reroll.
    /// </summary>
    private int doubleHits;
    /// <summary>
    /// Only read to hold back the wild tooltip until more than two rolls have happened.
    /// </summary>
    private int totalRolls;
    /// <summary>
    /// The lock-tooltip instance and the die whose click removes it. Both are cleared together in
    /// OnClickedTutorialDice.
    /// </summary>
    private GameObject diceLockTooltip;
    private Dice tutorialDice;

    /// <summary>
    /// Every subscription here is undone in OnDisable. Keep the two lists matched so handlers are
    /// not doubled when the object is re-enabled.
    /// </summary>
    private void OnEnable()
    {
        diceRoller.onStartedRoll += OnStartedRoll;
        diceRoller.onRolled += OnRolled;
        for (int i = 0; i < sideBars.Length; i++) sideBars[i].onFull += OnSideBarFilled;
        seal.onClaimedDiceChanged += OnClaimedDiceChanged;
        button_Bank.onClick.AddListener(OnClickedBank);
    }

    private void OnDisable()
    {
        diceRoller.onStartedRoll -= OnStartedRoll;
        diceRoller.onRolled -= OnRolled;
        for (int i = 0; i < sideBars.Length; i++) sideBars[i].onFull -= OnSideBarFilled;
        seal.onClaimedDiceChanged -= OnClaimedDiceChanged;
        button_Bank.onClick.RemoveListener(OnClickedBank);
    }

    private void Start()
    {
        // The integer Random.Range excludes its max, so any colour index from 0 to Length-1 can be
        // picked. An empty array would throw.
        Color colour = tintColours[UnityEngine.Random.Range(0, tintColours.Length)];
        for (int i = 0; i < tintableSections.Length; i++)
            tintableSections[i].color = colour;

        continueButton.SetActive(false);
        resetButton.SetActive(false);
        currentActiveSideBarIndex = 0;
        MovePlanchette();
        // Slot count is 5 minus the modifier, clamped to 3–5. A modifier of 0 gives 5 slots, 1
        // gives 4, and 2 or more gives 3.
        seal.SetSlotCount(Mathf.Clamp(5 - PlayerData.currentSave.miniGameDifficultyModifier, 3, 5));
        seal.ResetTargets();
        button_Bank.gameObject.SetActive(false);
        Utilities.SetObjectsActive(toSetActiveOnComplete, false);
        for (int i = 0; i < rotatorsToRotateOnComplete.Length; i++)
            rotatorsToRotateOnComplete[i].Pause();

        // At modifier 2 or higher the four tooltips are marked unseen so they are shown again.
        if (PlayerData.currentSave.miniGameDifficultyModifier >= 2)
        {
            PlayerData.currentSave.UnSeeTooltip(tooltip_Dice);
            PlayerData.currentSave.UnSeeTooltip(tooltip_Seal);
            PlayerData.currentSave.UnSeeTooltip(tooltip_Wild);
            PlayerData.currentSave.UnSeeTooltip(tooltip_Death);
        }

        NarrationHandler.AddNarration(LocalizationHandler.GetLocalizedString(narration_GameOver));
        SoundManager.PlaySingle(SoundManager.Instance.sfx.gameOverStart);
        SoundManager.PlayAmbientSFXLoop(SoundManager.Instance.sfx.ambience_GameOver, 1, 0.25f, 0);
        SoundManager.PlayMusicLoop(SoundManager.Instance.sfx.music_GameOver, 0, 1, 0);
    }

    /// <summary>
    /// Raised by both a normal roll and a paw reroll. It also removes any pending dice-lock
    /// tooltip.
    /// </summary>
    private void OnStartedRoll()
    {
        rollButton.SetActive(false);
        seal.UnclaimAll();
        seal.HideAvailableTargets();

        TooltipHandler.onTooltipDone?.Invoke(tooltip_Dice);
        TooltipHandler.onTooltipDone?.Invoke(tooltip_Death);
        TooltipHandler.onTooltipDone?.Invoke(tooltip_Wild);
        TooltipHandler.onTooltipDone?.Invoke(tooltip_Seal);
        OnClickedTutorialDice();
    }

    private void OnRolled()
    {
        totalRolls++;
        seal.UpdateAvailableTargets(diceRoller);
        seal.UnclaimAll();
        rollButton.SetActive(true);

        // When every die shows the same face, the seal claims all its targets and banks at once,
        // before any hits are counted.
        if (diceRoller.FiveOfAKind())
        {
            seal.ClaimAll();
            OnClickedBank();
            return;
        }

        List<Dice> hits = diceRoller.GetHits();
        // The bar is captured before AddHits, because AddHits can fire onFull and advance the
        // index. The isFilled check further down must look at the bar that took these hits.
        GameOverSideBar bar = currentActiveSideBar;

        // For example, with modifier 1, bar index 0, 1 existing hit and no doubles: 30+3+0+10+0 =
        // 43. Range(0,100) yields 0–99, so 44 of 100 values pass.
        int tripleChance = 30
            + (PlayerData.currentSave.miniGameDifficultyModifier * 3)
            + (currentActiveSideBarIndex * 10)
            + (currentActiveSideBar.hitCount * 10)
            + (doubleHits * 10);
        // Three or more hits always trigger the paw, and two hits trigger it by chance. In that
        // case the hits are not added to the bar.
        if (hits.Count >= 3
            || (hits.Count >= 2 && UnityEngine.Random.Range(0, 100) <= tripleChance))
        {
            // Get the average Y position of hits
            float averageYPos = 0;
            for (int i = 0; i < hits.Count; i++)
                averageYPos += hits[i].transform.position.y;
            averageYPos /= hits.Count;

            // The paw is moved to the average height of the hit dice. DoJupiterReroll runs as the
            // animation's completion callback, and the roll button stays hidden until the next
            // onRolled.
            Vector3 pos = jupitersPaw.transform.position;
            pos.y = averageYPos;
            jupitersPaw.transform.position = pos;

            jupitersPaw.DoAnim(DoJupiterReroll);
            rollButton.SetActive(false);
            return;
        }

        currentActiveSideBar.AddHits(hits);
        if (hits.Count > 0)
        {
            // The bounce waits 1 s, which matches the tokens in AddHits (0.5 s delay plus 0.5 s
            // move).
            LeanTween.delayedCall(1, OnAppliedHit);
            SoundManager.PlayRandom(SoundManager.Instance.sfx.XGet, 1);

            if (hits.Count == 2) doubleHits++;
        }

        // Tooltips are only offered while the bar that took these hits is not yet full.
        if (!bar.isFilled)
        {
            // if player has not seen dice tooltip && not able to seal things
            if (!PlayerData.currentSave.HasSeenTooltip(tooltip_Dice) && !seal.HasAvailableTargets(diceRoller))
            {
                // Dice lock tooltip
                tutorialDice = seal.GetMostRelevantDice(diceRoller.GetGroupedDice());

                // The tooltip is placed on the chosen die at z -10, and clicking that die removes
                // it. The return skips the seal and wild tooltips for this roll.
                if (tutorialDice != null)
                {
                    Vector3 pos = tutorialDice.transform.position;
                    pos.z = -10;
                    tutorialDice.onClicked += OnClickedTutorialDice;
                    diceLockTooltip = Instantiate(prefab_DiceLockTooltip, pos, Quaternion.identity, diceLockTooltipContainer);

                    TooltipHandler.onTooltipRequested?.Invoke(tooltip_Dice);
                    return;
                }
            }
            else
            {
                // The seal tooltip takes priority whenever some target can be claimed. The wild
                // tooltip needs more than two rolls, a seen seal tooltip and a target that needs a
                // wild die.
                if (seal.HasAvailableTargets(diceRoller))
                {
                    TooltipHandler.onTooltipRequested?.Invoke(tooltip_Seal);
                    return;
                }
                else if (totalRolls > 2
                    && PlayerData.currentSave.HasSeenTooltip(tooltip_Seal)
                    && seal.AtLeastOneWildDiceRequired())
                {
                    TooltipHandler.onTooltipRequested?.Invoke(tooltip_Wild);
                }
            }
        }
    }

    /// <summary>
    /// Can be called repeatedly. It destroys the tooltip and unsubscribes before clearing both
    /// fields, so a later click does nothing.
    /// </summary>
    private void OnClickedTutorialDice()
    {
        if (diceLockTooltip != null) Destroy(diceLockTooltip);
        if (tutorialDice != null) tutorialDice.onClicked -= OnClickedTutorialDice;

        diceLockTooltip = null;
        tutorialDice = null;
    }

    private void DoJupiterReroll()
    {
        // Rerolls only the dice showing face 0 and counts the others as already rolled. onRolled
        // then fires once the rerolled dice settle.
        diceRoller.JupiterReroll();
    }

    private void OnAppliedHit()
    {
        anim_PlanchetteBounce.AnimateIn(null);
        MovePlanchette();
        SoundManager.PlayRandom(SoundManager.Instance.sfx.applyDread, 0.3f);
    }

    private void MovePlanchette()
    {
        // Pending planchette tweens are cancelled first, so repeated calls do not stack rotations.
        // It then turns to the active bar's hitRotation after 0.6 s.
        LeanTween.cancel(planchette);
        LeanTween.rotateZ(planchette, currentActiveSideBar.hitRotation, 0.5f).setDelay(0.6f);
    }

    private void OnClaimedDiceChanged()
    {
        // Claims are pushed to the dice before targets are recomputed, so dice that are now
        // claimed no longer count as available.
        diceRoller.UpdateClaimedDice(seal.GetClaimedTargets());
        seal.UpdateAvailableTargets(diceRoller);

        button_Bank.gameObject.SetActive(diceRoller.AnyDiceIsClaimed());
    }

    private void OnClickedBank()
    {
        // Banking empties the active bar's hits and returns the planchette to its first slot.
        currentActiveSideBar.ResetHits();
        MovePlanchette();
        seal.OnBanked();
        button_Bank.gameObject.SetActive(false);
        diceRoller.UnclaimAllDice();
        diceRoller.DisableHoldingOnAllDice();
        seal.HideAvailableTargets();

        // Completion is checked after seal.OnBanked, so the targets just banked count towards it.
        if (seal.IsCompleted())
        {
            Success();
        }

        TooltipHandler.onTooltipDone?.Invoke(tooltip_Seal);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.bank);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.bank2);
    }

    private void Success()
    {
        // The save is updated and autosaved before any animation runs. The modifier is lowered but
        // never below 0.
        PlayerData.currentSave.currentDread = 0;
        PlayerData.currentSave.currentScene = "Scene_Main";
        if (PlayerData.currentSave.miniGameDifficultyModifier > 0) PlayerData.currentSave.miniGameDifficultyModifier--;

        PlayerData.Autosave();

        // Timeline: DoSuccessAnimations at 2 s, rotators at 3 s, and continue at 7 s after
        // success.
        LeanTween.delayedCall(2, DoSuccessAnimations);
        rollButton.SetActive(false);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.gameOver_RollOut);
        SoundManager.StopAllAmbient();
        SoundManager.StopAllMusic(3);
        SoundManager.PlayMusic(SoundManager.Instance.sfx.music_GameOver_Transition, 0, 1, 0);
        AchievementHandler.AwardAchievement(AchievementHandler.achievementID_SanityRestored);
    }

    private void DoSuccessAnimations()
    {
        anims_MovePieces.AnimateOut(null);
        LeanTween.delayedCall(1, UnpauseRotators);
        LeanTween.delayedCall(5, AllowContinue);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.gameOverSuccess);
    }

    private void UnpauseRotators()
    {
        Utilities.SetObjectsActive(toSetActiveOnComplete, true);
        for (int i = 0; i < rotatorsToRotateOnComplete.Length; i++)
            rotatorsToRotateOnComplete[i].UnPause();
        SoundManager.PlaySingle(SoundManager.Instance.sfx.sealFill_GameOver);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.circleWhoosh_GameOver);
    }

    private void AllowContinue()
    {
        trails.SetActive(false); // hide the trail
        anim_MoveSealUp.AnimateIn(null);
        continueButton.SetActive(true);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonAppear, 0.3f);
    }

    private void OnSideBarFilled()
    {
        // The index is advanced before the check. Reaching Length ends the game, while
        // currentActiveSideBar keeps returning the last bar through its clamp.
        currentActiveSideBarIndex++;
        seal.HideAvailableTargets();
        diceRoller.DisableHoldingOnAllDice();

        if (currentActiveSideBarIndex >= sideBars.Length)
        {
            // Game over
            OnGameOver();
        }
        else
        {
            LeanTween.delayedCall(1.6f, MovePlanchette);
            SoundManager.PlaySingle(SoundManager.Instance.sfx.skullGet);
        }
        // The death tooltip is requested on every filled bar, including the last.
        TooltipHandler.onTooltipRequested?.Invoke(tooltip_Death);
    }

    private void OnGameOver()
    {
        // The modifier is capped at 4. With the clamp in the slot count, anything from 2 up still
        // gives 3 slots.
        if (PlayerData.currentSave.miniGameDifficultyModifier < 4) PlayerData.currentSave.miniGameDifficultyModifier++;
        rollButton.SetActive(false);
        LeanTween.delayedCall(1.6f, AfterGameOverAnimateBackToCentre);
        LeanTween.delayedCall(3, ShowResetButton);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.gameOverFail);
    }

    private void AfterGameOverAnimateBackToCentre()
    {
        anim_PlanchetteEnter.AnimateOut(null);
        anims_MovePieces.AnimateOut(null);
    }

    private void ShowResetButton()
    {
        resetButton.SetActive(true);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonAppear, 0.3f);
    }

    /// <summary>
    /// Restarts a round in place. It uses the modifier raised by OnGameOver for the slot count, and
    /// clears bars, counters and the bar index. Only modifier 3 or higher makes the dice tooltip
    /// show again.
    /// </summary>
    public void ResetEverything()
    {
        diceRoller.ResetDicePositions();
        currentActiveSideBarIndex = 0;
        anim_PlanchetteEnter.AnimateIn(null);
        seal.SetSlotCount(Mathf.Clamp(5 - PlayerData.currentSave.miniGameDifficultyModifier, 3, 5));
        seal.ResetTargets();
        resetButton.SetActive(false);

        for (int i = 0; i < sideBars.Length; i++)
            sideBars[i].ResetHits();

        anims_MovePieces.AnimateIn(null);
        MovePlanchette();

        rollButton.SetActive(true);
        totalRolls = 0;
        doubleHits = 0;
        if (PlayerData.currentSave.miniGameDifficultyModifier >= 3)
            PlayerData.currentSave.UnSeeTooltip(tooltip_Dice);
    }
}

/*
 * Drives one seal of the dice mini game. It has up to five SealTarget slots, and each slot gets a
 * random dice requirement drawn from a tier list; the slots are laid out radially with sprites
 * chosen by slot count. SetSlotCount picks the visuals and activates the first slots. ResetTargets
 * draws new requirements after first trimming the tier lists by the save's difficulty modifier.
 * Queries over the first slotCount targets report whether a roll can claim anything, whether a
 * wild face is needed and which die best matches. Claim and bank calls are forwarded to the
 * targets, and target claim changes are re-raised through this class's own event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Seal : MonoBehaviour
{
    [SerializeField]
    private RadialLayout radialLayout;

    [SerializeField]
    private Image image_Sigil_Tint, image_Sigil_Bevel, image_Sigil_White;

    [SerializeField]
    private Sprite sprite_SigilTint_5Slots, sprite_SigilTint_4Slots, sprite_SigilTint_3Slots;
    [SerializeField]
    private Sprite sprite_SigilBevel_5Slots, sprite_SigilBevel_4Slots, sprite_SigilBevel_3Slots;
    [SerializeField]
    private Sprite sprite_SigilWhite_5Slots, sprite_SigilWhite_4Slots, sprite_SigilWhite_3Slots;

    [SerializeField]
    private float radialOffset_5Slots;
    [SerializeField]
    private float radialOffset_4Slots, radialOffset_3Slots;

    [SerializeField]
    private DiceFaceData faceData;

    [SerializeField]
    private SealTarget[] targets;

    /// <summary>
    /// True until the first ResetTargets. That round trims the tiers by the full modifier, and
    /// later rounds trim them by one.
    /// </summary>
    private bool firstRound = true;

    /// <summary>
    /// Set only by SetSlotCount, so the queries that loop to slotCount see 0 until it has been
    /// called.
    /// </summary>
    private int slotCount;

    private List<TargetData> tier1;

    private List<TargetData> tier2;

    private List<TargetData> tier2Point5;

    private List<TargetData> tier3;

    /// <summary>
    /// Each Seal builds its own tier lists, so RemoveDice shrinks only this instance's tables.
    /// Entries hold counts, not faces: TargetData(0, 4) draws one face needed 0 times plus four
    /// wild dice, TargetData(2, 2) means two of one face plus two wild dice, and the array form {
    /// 2, 2 } means two pairs of different faces.
    /// </summary>
    public Seal()
    {
        List<TargetData> tier1Data = new List<TargetData>();
        tier1Data.Add(new TargetData(new int[2] { 2, 2 }));
        tier1Data.Add(new TargetData(new int[2] { 2, 2 }));
        tier1Data.Add(new TargetData(3));
        tier1Data.Add(new TargetData(0, 4));
        tier1Data.Add(new TargetData(0, 4));
        tier1Data.Add(new TargetData(2, 2));
        tier1Data.Add(new TargetData(2, 2));
        tier1 = tier1Data;
        List<TargetData> tier2Data = new List<TargetData>();
        tier2Data.Add(new TargetData(3));
        tier2Data.Add(new TargetData(0, 3));
        tier2Data.Add(new TargetData(0, 3));
        tier2Data.Add(new TargetData(1, 2));
        tier2Data.Add(new TargetData(1, 2));
        tier2 = tier2Data;
        List<TargetData> tier2Point5Data = new List<TargetData>();
        tier2Point5Data.Add(new TargetData(2, 2));
        tier2Point5Data.Add(new TargetData(2, 2));
        tier2Point5Data.Add(new TargetData(1, 2));
        tier2Point5Data.Add(new TargetData(2));
        tier2Point5Data.Add(new TargetData(2));
        tier2Point5 = tier2Point5Data;
        List<TargetData> tier3Data = new List<TargetData>();
        tier3Data.Add(new TargetData(2));
        tier3Data.Add(new TargetData(2));
        tier3Data.Add(new TargetData(0, 2));
        tier3Data.Add(new TargetData(0, 2));
        tier3Data.Add(new TargetData(1));
        tier3Data.Add(new TargetData(1));
        tier3Data.Add(new TargetData(1));
        tier3 = tier3Data;
    }

    private void OnEnable()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].onClaimedDiceChanged += OnClaimedDiceChanged;
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].onClaimedDiceChanged -= OnClaimedDiceChanged;
        }
    }

    public event System.Action onClaimedDiceChanged;

    private void OnClaimedDiceChanged()
    {
        if (this.onClaimedDiceChanged != null)
        {
            this.onClaimedDiceChanged();
        }
    }

    /// <summary>
    /// Picks one tier entry uniformly. GetDice removes faces from the pool it is given, which is
    /// why ResetTargets builds a fresh pool for each call.
    /// </summary>
    private List<int> GetDiceFromTier(List<TargetData> tier, List<int> possibleDiceIndices)
    {
        return tier[Random.Range(0, tier.Count)].GetDice(possibleDiceIndices);
    }

    /// <summary>
    /// Values other than 3, 4 and 5 keep the current sprites and offset, but the targets are still
    /// toggled by index.
    /// </summary>
    public void SetSlotCount(int slots)
    {
        slotCount = slots;
        if (slots == 5)
        {
            image_Sigil_Tint.sprite = sprite_SigilTint_5Slots;
            image_Sigil_Bevel.sprite = sprite_SigilBevel_5Slots;
            image_Sigil_White.sprite = sprite_SigilWhite_5Slots;
            radialLayout.SetOffset(radialOffset_5Slots);
        }
        else if (slots == 4)
        {
            image_Sigil_Tint.sprite = sprite_SigilTint_4Slots;
            image_Sigil_Bevel.sprite = sprite_SigilBevel_4Slots;
            image_Sigil_White.sprite = sprite_SigilWhite_4Slots;
            radialLayout.SetOffset(radialOffset_4Slots);
        }
        else if (slots == 3)
        {
            image_Sigil_Tint.sprite = sprite_SigilTint_3Slots;
            image_Sigil_Bevel.sprite = sprite_SigilBevel_3Slots;
            image_Sigil_White.sprite = sprite_SigilWhite_3Slots;
            radialLayout.SetOffset(radialOffset_3Slots);
        }
        for (int i = 0; i < targets.Length; i++)
        {
            // Targets at index slots and above are deactivated.
            targets[i].gameObject.SetActive(i < slots);
        }
        radialLayout.UpdateLayout();
    }

    /// <summary>
    /// With a positive modifier, each call drops the first entry of tier1, tier2 and tier3
    /// (tier2Point5 is never trimmed). It drops modifier entries on the first round and one
    /// afterwards, and each list keeps at least one entry. Example: modifier 2 takes tier1 from 7
    /// entries to 5, then to 4 on the next round.
    /// </summary>
    public void ResetTargets()
    {
        int miniGameDifficultyModifier = PlayerData.currentSave.miniGameDifficultyModifier;
        if (miniGameDifficultyModifier > 0)
        {
            if (firstRound)
            {
                RemoveDice(miniGameDifficultyModifier);
            }
            else
            {
                RemoveDice(1);
            }
        }
        // Targets are filled in a fixed order with fixed face pools, including targets that
        // SetSlotCount left inactive. Example: target 1 drawing TargetData(2) from the pool { 4, 5
        // } might get [5, 5].
        targets[4].SetTarget(GetDiceFromTier(tier1, new List<int> { 1, 2, 3, 4, 5 }));
        targets[0].SetTarget(GetDiceFromTier(tier2Point5, new List<int> { 1, 2 }));
        targets[3].SetTarget(GetDiceFromTier(tier2, new List<int> { 3, 4, 5 }));
        targets[1].SetTarget(GetDiceFromTier(tier3, new List<int> { 4, 5 }));
        targets[2].SetTarget(GetDiceFromTier(tier3, new List<int> { 1, 2, 3 }));
        firstRound = false;
    }

    private void RemoveDice(int count)
    {
        for (int i = 0; i < count; i++)
        {
            if (tier1.Count > 1)
            {
                tier1.RemoveAt(0);
            }
            if (tier2.Count > 1)
            {
                tier2.RemoveAt(0);
            }
            if (tier3.Count > 1)
            {
                tier3.RemoveAt(0);
            }
        }
    }

    public void HideAvailableTargets()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].HideAvailability();
        }
    }

    public void UpdateAvailableTargets(DiceRoller diceRoller)
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].UpdateAvailability(diceRoller);
        }
    }

    /// <summary>
    /// Only active slots count, and a slot that is already claimed is skipped even when the roll
    /// reaches it.
    /// </summary>
    public bool HasAvailableTargets(DiceRoller diceRoller)
    {
        for (int i = 0; i < slotCount; i++)
        {
            if (!targets[i].isClaimed && targets[i].IsTargetReached(diceRoller))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Face 6 is the index that TargetData gives to the first wild entry.
    /// </summary>
    public bool AtLeastOneWildDiceRequired()
    {
        for (int i = 0; i < slotCount; i++)
        {
            if (targets[i].diceRequired.Contains(6))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the targets that are selected but not yet banked, looking at every target rather
    /// than only the active slots.
    /// </summary>
    public List<SealTarget> GetClaimedTargets()
    {
        List<SealTarget> list = new List<SealTarget>();
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i].isSelected)
            {
                list.Add(targets[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// Walks the active targets from the last slot down and stops at the first unclaimed target
    /// that yields a die. Returns null only when no target yields one.
    /// </summary>
    public Dice GetMostRelevantDice(List<List<Dice>> groupedDice)
    {
        // Sorts the caller's list in place, ascending by group size, so that the backward scans
        // below try the largest group first.
        groupedDice.Sort((List<Dice> list1, List<Dice> list2) => list1.Count.CompareTo(list2.Count));
        for (int targetIndex = slotCount - 1; targetIndex >= 0; targetIndex--)
        {
            if (targets[targetIndex].isClaimed)
            {
                continue;
            }
            for (int i = 0; i < targets[targetIndex].diceRequired.Count; i++)
            {
                for (int groupIndex = groupedDice.Count - 1; groupIndex >= 0; groupIndex--)
                {
                    // Required faces are tried in order, and for each face the largest matching
                    // group wins. Only the first die of a group is compared and returned.
                    if (targets[targetIndex].diceRequired[i] == groupedDice[groupIndex][0].currentFaceIndex)
                    {
                        return groupedDice[groupIndex][0];
                    }
                }
            }
            // When no face matches but the target needs a wild, a die from the largest group is
            // returned. Example: with groups of sizes 1 and 3, a target needing [2, 2, 6] and no
            // group showing face 2 gets the first die of the size-3 group.
            if (targets[targetIndex].diceRequired.Contains(6))
            {
                return groupedDice[groupedDice.Count - 1][0];
            }
        }
        return null;
    }

    /// <summary>
    /// Banks every target, including inactive and already claimed ones.
    /// </summary>
    public void ClaimAll()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].Bank();
        }
    }

    public void UnclaimAll()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].Unclaim();
        }
    }

    /// <summary>
    /// Each target banks only if it is currently selected for banking.
    /// </summary>
    public void OnBanked()
    {
        for (int i = 0; i < targets.Length; i++)
        {
            targets[i].OnBanked();
        }
    }

    /// <summary>
    /// True when every active slot is claimed; with slotCount 0 it returns true.
    /// </summary>
    public bool IsCompleted()
    {
        for (int i = 0; i < slotCount; i++)
        {
            if (!targets[i].isClaimed)
            {
                return false;
            }
        }
        return true;
    }
}

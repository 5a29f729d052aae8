using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Owns the dice, reports when a roll has fully settled, and resolves which dice can satisfy seal
/// requirements.
/// </summary>
public class DiceRoller : MonoBehaviour
{
    [SerializeField] private Dice[] dice3D;

    private bool rollFinishedEventSent;
    private int diceRolled;

    public event Action onStartedRoll;
    public event Action onRolled;

    public List<Dice> GetHits()
    {
        List<Dice> hits = new List<Dice>();
        // For each possible hit result
        for (int i = 0; i < dice3D.Length; i++)
        {
            // Face 0 is the bad face. Every die showing it counts as a hit, including held or
            // claimed ones.
            if (dice3D[i].currentFaceIndex == 0)
            {
                hits.Add(dice3D[i]);
                dice3D[i].BounceBadDice();
            }
        }

        return hits;
    }

    public bool FiveOfAKind()
    {
        int lastIndex = -1;
        for (int i = 0; i < dice3D.Length; i++)
        {
            // An empty dice array counts as five of a kind.
            if (i == 0) lastIndex = dice3D[i].currentFaceIndex;
            else if (dice3D[i].currentFaceIndex != lastIndex) return false;
        }

        return true;
    }

    private void OnEnable()
    {
        for (int i = 0; i < dice3D.Length; i++) dice3D[i].onDiceResultAchieved += OnDiceResultAchieved;
    }

    private void OnDisable()
    {
        for (int i = 0; i < dice3D.Length; i++) dice3D[i].onDiceResultAchieved -= OnDiceResultAchieved;
    }

    public void ResetDicePositions()
    {
        for (int i = 0; i < dice3D.Length; i++) dice3D[i].ResetToStartPosition();
    }

    private void OnDiceResultAchieved(int faceUpIndex)
    {
        diceRolled++;

        // onRolled fires once per roll, only after every die has reported and none is still
        // moving.
        if (FinishedRolling() && !rollFinishedEventSent && diceRolled == dice3D.Length)
        {
            rollFinishedEventSent = true;
            onRolled?.Invoke();
        }
    }

    private bool FinishedRolling()
    {
        for (int i = 0; i < dice3D.Length; i++)
            if (dice3D[i].isRolling) return false;

        return true;
    }

    public bool AnyDiceIsClaimed()
    {
        for (int i = 0; i < dice3D.Length; i++)
            if (dice3D[i].isClaimed) return true;

        return false;
    }

    public void DisableHoldingOnAllDice()
    {
        for (int i = 0; i < dice3D.Length; i++)
        {
            dice3D[i].DisableHolding();
            dice3D[i].Darken();
        }
    }

    public void UnclaimAllDice()
    {
        for (int i = 0; i < dice3D.Length; i++)
            dice3D[i].Unclaim();
    }

    public void Roll()
    {
        diceRolled = 0;
        rollFinishedEventSent = false;
        onStartedRoll?.Invoke();
        for (int i = 0; i < dice3D.Length; i++) dice3D[i].Roll();
        SoundManager.PlayRandom(SoundManager.Instance.sfx.diceThrows, 0.5f);
    }

    public void JupiterReroll()
    {
        Debug.Log("REROLL");
        diceRolled = 0;
        rollFinishedEventSent = false;
        onStartedRoll?.Invoke();
        for (int i = 0; i < dice3D.Length; i++)
        {
            // Good dice count as already reported, so the completion check still waits for exactly
            // dice3D.Length results.
            if (dice3D[i].currentFaceIndex > 0) diceRolled++; // do not reroll good dice
            else dice3D[i].Roll();
        }
    }

    /// <summary>
    /// Can the dice array claim the given dice requirement. Dice is claimed per sealtarget, meaning you could have a chain of required dice in a target which would mean with more than 5 dice, you will need to create it all in one roll to claim it.
    /// </summary>
    /// <param name="diceRequired"></param>
    /// <returns></returns>
    public bool CanClaim(List<int> diceRequired)
    {
        // Works on a copy so the caller's requirement list is never changed.
        List<int> diceRequiredCopy = new List<int>(diceRequired);
        List<int> diceAvailable = new List<int>();

        // First, check all available dice
        for (int i = 0; i < dice3D.Length; i++)
        {
            if (!dice3D[i].isClaimed && dice3D[i].currentFaceIndex > 0)
                diceAvailable.Add(dice3D[i].currentFaceIndex);
        }

        // If more required than are available
        if (diceRequiredCopy.Count > diceAvailable.Count)
            return false;

        // For each required, try grab the equivalent dice from the available dice array
        for (int i = diceRequiredCopy.Count - 1; i >= 0; i--)
        {
            bool foundMatch = false;
            for (int j = 0; j < diceAvailable.Count; j++)
            {
                // If dice matches/ a matching or wild dice is available
                if (diceRequiredCopy[i] == diceAvailable[j])
                {
                    diceRequiredCopy.RemoveAt(i);
                    diceAvailable.RemoveAt(j);
                    foundMatch = true;
                    break;
                }
            }

            // If no wild could be found to make up a specific use, return false
            if (!foundMatch && diceRequiredCopy[i] <= 5)
                return false;
        }

        // If more required than are available
        if (diceRequiredCopy.Count > diceAvailable.Count)
            return false;

        // Try claiming similar dice. E.g., having 3,3,10,10,10 could claim 3,3 OR 10,10,10
        // As long as there are enough dice to claim
        int diceToClaim = diceRequiredCopy.Count;
        // Starts at 1, so a single leftover die meets one wild requirement. With nothing
        // available, though, any leftover requirement count of 1 or less also passes.
        int biggestChain = 1;
        int currentChain = 1;
        diceAvailable.Sort();
        for (int i = 1; i < diceAvailable.Count; i++)
        {
            if (diceAvailable[i] > 0 && diceAvailable[i] == diceAvailable[i - 1])
            {
                currentChain++;
                if (currentChain > biggestChain) biggestChain = currentChain;
            }
            else currentChain = 1;
        }

        // All remaining wild requirements must come from one run of equal faces. For example,
        // 3,3,10,10,10 can cover up to three wilds.
        return (diceToClaim <= biggestChain);
    }

    public void UpdateClaimedDice(List<SealTarget> claimedTargets)
    {
        // Reset all targets first (to only ones that are valid)
        for (int i = 0; i < dice3D.Length; i++)
        {
            // Ignore dice that arent rolled
            if (dice3D[i].currentFaceIndex != 0)
                dice3D[i].Unclaim();
        }

        for (int i = 0; i < claimedTargets.Count; i++)
            ClaimTarget(claimedTargets[i]);
    }

    private void ClaimTarget(SealTarget target)
    {
        List<int> targetRequirements = new List<int>(target.diceRequired);

        // Check for specific values we need the dice array to make
        // Remove the diceRequired if match
        for (int i = targetRequirements.Count - 1; i >= 0; i--)
        {
            for (int j = 0; j < dice3D.Length; j++)
            {
                // If dice matches/ a matching or wild dice is available
                if (!dice3D[j].isClaimed && dice3D[j].currentFaceIndex > 0 && targetRequirements[i] == dice3D[j].currentFaceIndex)
                {
                    targetRequirements.RemoveAt(i);
                    dice3D[j].Claim();
                    break;
                }
            }
        }

        // If all dice that remain are wild matches, find similar chains and remove them
        if (targetRequirements.Count > 0)
        {
            List<List<Dice>> groupedDice = GetGroupedDice();

            // Smallest groups are tried first, so a wild requirement uses the tightest matching
            // chain and leaves larger chains free.
            groupedDice.Sort((list1, list2) => list1.Count.CompareTo(list2.Count));

            for (int i = 0; i < groupedDice.Count; i++)
            {
                if (groupedDice[i].Count >= targetRequirements.Count)
                {
                    for (int j = 0; j < targetRequirements.Count; j++)
                        groupedDice[i][j].Claim();

                    return;
                }
            }
        }
    }

    /// <summary>
    /// Groups unclaimed, non-bad dice by face value, in dice order. Each group's first die sets its
    /// value.
    /// </summary>
    public List<List<Dice>> GetGroupedDice()
    {
        List<List<Dice>> groups = new List<List<Dice>>();

        // Group the dice into lists that have the same values rolled on them
        for (int i = 0; i < dice3D.Length; i++)
        {
            if (!dice3D[i].isClaimed && dice3D[i].currentFaceIndex != 0)
            {
                bool addedToExistingList = false;
                for (int j = 0; j < groups.Count; j++)
                {
                    if (groups[j][0].currentFaceIndex == dice3D[i].currentFaceIndex)
                    {
                        addedToExistingList = true;
                        groups[j].Add(dice3D[i]);
                        break;
                    }
                }

                // If this set wasn't already created
                if (!addedToExistingList)
                    groups.Add(new List<Dice>() { dice3D[i] });
            }
        }

        return groups;
    }
}

/*
 * Describes a seal requirement as counts and turns it into face indices. Each specificDiceRequired
 * entry draws a distinct face from the given pool and repeats it that many times. Each
 * wildDiceRequired entry i adds that many copies of index 6 + i. Example: specific { 2, 1 } drawn
 * from the pool { 1, 2, 3 } might give [3, 3, 1].
 */
using System.Collections.Generic;
using UnityEngine;

public class TargetData
{
	public int[] specificDiceRequired;
	public int[] wildDiceRequired;

    public TargetData(int totalSpecificDiceRequired)
    {
        specificDiceRequired = new int[] { totalSpecificDiceRequired };
        wildDiceRequired = new int[] { };
    }

    public TargetData(int totalSpecificDiceRequired, int totalWildDiceRequired)
    {
        specificDiceRequired = new int[] { totalSpecificDiceRequired };
        wildDiceRequired = new int[] { totalWildDiceRequired };
    }

    public TargetData(int[] specificDiceRequired)
    {
        this.specificDiceRequired = specificDiceRequired;
        wildDiceRequired = new int[] { };
    }

    public TargetData(int[] specificDiceRequired, int[] wildDiceRequired)
    {
        this.specificDiceRequired = specificDiceRequired;
        this.wildDiceRequired = wildDiceRequired;
    }

    public List<int> GetDice(List<int> possibleDiceIndices)
    {
        List<int> dice = new List<int>();

        for (int i = 0; i < specificDiceRequired.Length; i++)
        {
            int randomRange = Random.Range(0, possibleDiceIndices.Count);
            int diceIndex = possibleDiceIndices[randomRange];
            // Removing the drawn face keeps faces distinct across entries and also shrinks the
            // caller's list. The pool needs at least as many faces as there are specific entries.
            possibleDiceIndices.RemoveAt(randomRange);

            for (int j = 0; j < specificDiceRequired[i]; j++)
            {
                dice.Add(diceIndex);
            }
        }

        for (int i = 0; i < wildDiceRequired.Length; i++)
        {
            for (int j = 0; j < wildDiceRequired[i]; j++)
            {
                // The entry's position picks the index: the first wild entry adds 6 and a second
                // would add 7.
                dice.Add(6 + i);
            }
        }

        return dice;
    }
}

/*
 * Progress bar raising onDied after every Add that leaves the amount at or above the maximum.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DeathMeter : ProgressBar
{
    public event Action onDied;

    public override void Add(float amount)
    {
        base.Add(amount);

        if (currentAmount >= maxAmount)
        {
            Die();
        }
    }

    private void Die()
    {
        onDied?.Invoke();
    }
}

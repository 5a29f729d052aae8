/*
 * Accumulates an amount, shows one fill object for each whole unit passed, and raises onDied on
 * every Add that leaves the total at or above maxAmount.
 */
using System;
using UnityEngine;

public class InsanityMeter : MonoBehaviour
{
    [SerializeField] private float maxAmount;
    [SerializeField] private GameObject[] fills;

    private float currentAmount;

    public event Action onDied;

    private void Start()
    {
        ResetToStart();
    }

    public void ResetToStart()
    {
        currentAmount = 0;
        UpdateVisuals();
    }

    public virtual void Add(float amount)
    {
        currentAmount += amount;
        UpdateVisuals();
        // The total is not capped, so each further Add past the maximum raises onDied again.
        if (currentAmount >= maxAmount) Die();
    }

    private void Die()
    {
        onDied?.Invoke();
    }

    private void UpdateVisuals()
    {
        // Fill i shows when the amount exceeds i. For example, 2.5 lights fills 0, 1 and 2.
        for (int i = 0; i < fills.Length; i++)
            fills[i].SetActive(currentAmount > i);
    }
}

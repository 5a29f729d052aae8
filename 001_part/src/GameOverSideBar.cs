/*
 * Tracks hits on one game-over bar. Each hit flies a token from its die to the next free slot, and
 * hitCount is clamped to the slot count. When the bar reaches the slot count it becomes filled,
 * raises onFull once, and swaps the triple-slot view for the single slot. hitRotation tells the
 * manager where to point the planchette, and ResetHits empties the bar for banking or restarting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameOverSideBar : MonoBehaviour
{
    [SerializeField] private GameObject prefab_HitNotifier;
    [SerializeField] private Transform transform_HitNotifierContainer;
    [SerializeField] private GameObject tripleSlot;
    [SerializeField] private GameObject singleSlot;
    [SerializeField] private SideBarSlot[] slots;

    [SerializeField] private AnimationGroup anim_TripleSlot;

    public bool isFilled { get; private set; }
    public event Action onFull;

    public int hitCount { get; private set; }

    public float hitRotation
    {
        get
        {
            // Slot angle plus bar angle. The clamp makes a full bar (hitCount equal to
            // slots.Length) point at the last slot.
            return slots[Mathf.Clamp(hitCount, 0, slots.Length - 1)].transform.eulerAngles.z + transform.eulerAngles.z;
        }
    }

    private void Awake()
    {
        // Resets the visuals at start so the slot views match zero hits.
        ResetHits();
    }

    public void ResetHits()
    {
        isFilled = false;
        hitCount = 0;
        UpdateVisuals();
    }

    public void AddHits(List<Dice> diceHits)
    {
        for (int i = 0; i < diceHits.Count; i++)
        {
            // Tokens are made only for hits that fit. For example, with 3 slots, hitCount 2 and 2
            // hits, only the first hit gets a token, aimed at slot 2.
            if (i + hitCount < slots.Length)
            {
                Vector2 pos = diceHits[i].transform.position;

                GameObject notificationToken = Instantiate(prefab_HitNotifier, (Vector3)pos, Quaternion.Euler(0, 0, diceHits[i].GetZRotation()), transform_HitNotifierContainer);
                SideBarSlot targetSlot = slots[i + hitCount];

                // Move to the recorded hit position
                LeanTween.scale(notificationToken, Vector3.one, 0.5f).setDelay(0.5f);
                LeanTween.move(notificationToken, targetSlot.transform.position, 0.5f).setEase(LeanTweenType.easeInCubic).setDelay(0.5f).setOnComplete(() =>
                {
                    Destroy(notificationToken);
                });
            }
        }

        hitCount += diceHits.Count;
        // Extra hits beyond the slot count are dropped, so hitCount never exceeds slots.Length.
        hitCount = Mathf.Clamp(hitCount, 0, slots.Length);
        UpdateVisuals();

        if (hitCount >= slots.Length)
            OnFilled();
    }

    private void OnFilled()
    {
        // Guards against raising onFull twice before ResetHits clears isFilled.
        if (isFilled) return;
        isFilled = true;
        // The filled visuals wait 2.1 s, while onFull is raised immediately.
        LeanTween.delayedCall(2.1f, UpdateVisuals);
        onFull?.Invoke();
    }

    private void UpdateVisuals()
    {
        singleSlot.SetActive(isFilled);
        if (!isFilled)
        {
            for (int i = 0; i < slots.Length; i++)
                slots[i].UpdateVisuals(i < hitCount);

            tripleSlot.SetActive(true);
        }
        else
        {
            anim_TripleSlot.AnimateOut(() => tripleSlot.SetActive(false));
        }
    }
}

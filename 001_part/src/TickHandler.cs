/*
 * Shows a tick with a randomly chosen sprite once the parent item's completion trigger is set. The
 * trigger is checked on enable and at Start, and trigger events are followed while the component
 * is enabled. itemData is fetched lazily from the parent Item and cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class TickHandler : MonoBehaviour
{
    [SerializeField] private Image image_Tick;
    [SerializeField] private LetterTicks ticks;
    private ItemData itemData;
    private void Awake()
    {
        image_Tick.gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        PlayerData.onTriggerSet += OnTriggerSet;
        DoTickTriggerCheck();
    }
    private void OnDisable()
    {
        PlayerData.onTriggerSet -= OnTriggerSet;
    }
    private void Start()
    {
        DoTickTriggerCheck();
    }
    private void DoTickTriggerCheck()
    {
        // If there is no parent Item yet, nothing is cached and the lookup runs again on the next
        // check.
        if (itemData == null)
        {
            Item item = GetComponentInParent<Item>();
            if (item == null)
                return;
            itemData = item.itemData;
        }

        if (itemData != null)
        {
            if (itemData.doneOnceThisTriggerIsSet != null)
            {
                if (itemData.doneOnceThisTriggerIsSet.IsSet())
                {
                    ActivateTick();
                }
            }
        }
    }
    private void OnTriggerSet(NamedTrigger trigger)
    {
        if (itemData == null)
        {
            Item item = GetComponentInParent<Item>();
            if (item == null)
                return;
            itemData = item.itemData;
        }
        // The just-set trigger is compared with the item's completion trigger by reference.
        if (itemData.doneOnceThisTriggerIsSet == trigger)
        {
            ActivateTick();
        }

    }
    private void ActivateTick()
    {
        // Random.Range with ints excludes the upper bound, so for 3 sprites the index is 0, 1 or
        // 2; each call rolls again, so the checks in both OnEnable and Start can change the
        // sprite.
        image_Tick.sprite = ticks.tickSprites[Random.Range(0, ticks.tickSprites.Length)];
        image_Tick.SetNativeSize();
        image_Tick.gameObject.SetActive(true);
    }
}

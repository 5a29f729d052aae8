/*
 * Activates an object at Start if its trigger is already set, and later when that trigger is set;
 * nothing here deactivates it after Start.
 */
using UnityEngine;

public class SetActiveBasedOnTrigger : MonoBehaviour
{
    [SerializeField] private GameObject obj;
    [SerializeField] private NamedTrigger trigger;

    private void OnEnable()
    {
        PlayerData.onTriggerSet += OnTriggerSet;
    }
    private void OnDisable()
    {
        PlayerData.onTriggerSet -= OnTriggerSet;
    }
    private void Start()
    {
        obj.SetActive(trigger.IsSet());
    }
    void OnTriggerSet(NamedTrigger triggerJustSet)
    {
        if (trigger == triggerJustSet)
            obj.SetActive(true);
    }
}

/*
 * One shared flourish object follows whichever tracked SelectHandler is selected. On selection it
 * is shown, reparented under the target and tweened onto it; on deselection it is hidden.
 * Inspector-listed handlers are subscribed while this component is enabled. Handlers passed to
 * AddObjectToTrack are subscribed at once and kept in the list, so OnDisable and later OnEnable
 * calls manage them too.
 */
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.Localization;

public class FlourishHandler : MonoBehaviour

{
    [SerializeField] private GameObject flourishes;
    [SerializeField] private List<SelectHandler> objectsToTrack;

    void Awake()
    {
        flourishes.SetActive(false);
    }

    void OnEnable()
    {
        for(int i = 0; i < objectsToTrack.Count; i++)
        {
            objectsToTrack[i].onSelected += UpdateFlourishTarget;
            objectsToTrack[i].onDeselected += OnDeselected;
        }
    }

    void OnDisable()
    {
        for(int i = 0; i < objectsToTrack.Count; i++)
        {
            objectsToTrack[i].onSelected -= UpdateFlourishTarget;
            objectsToTrack[i].onDeselected -= OnDeselected;
        }
    }

    public void AddObjectToTrack(SelectHandler selectHandler)
    {
        selectHandler.onSelected += UpdateFlourishTarget;
        selectHandler.onDeselected += OnDeselected;

        objectsToTrack.Add(selectHandler);
    }

    private void UpdateFlourishTarget(Transform target)
    {
        flourishes.SetActive(true);
        flourishes.transform.SetParent(target.transform);
        // Reset scale after reparenting so it does not keep a stale scale from the previous
        // target.
        flourishes.transform.localScale = Vector3.one;
        // Cancelling first stops an earlier move that is still running, so it does not compete
        // with the new tween.
        LeanTween.cancel(flourishes);

        LeanTween
        .move(flourishes, target, 0.5f)
        .setEase(LeanTweenType.easeOutElastic);
    }

    private void OnDeselected()
    {
        flourishes.SetActive(false);
    }
}

/*
 * Forwards its button click to ItemIdentified.Exit.
 */
using UnityEngine;

public class ItemIdentifiedExitButton : DynamicButtonClickHandler
{
    [SerializeField] private ItemIdentified itemIdentified;

    protected override void OnClick()
    {
        itemIdentified.Exit();
    }
}

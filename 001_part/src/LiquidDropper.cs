/*
 * Spawns a droplet at the pointer position when the bound input action is performed. The log runs
 * for every callback phase.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class LiquidDropper : MonoBehaviour
{
    public GameObject dropletPrefab;

    public void OnClicked(InputAction.CallbackContext context)
    {
        Debug.Log("CLICKED " + context.performed + ", " + context.started + ", " + context.canceled + ", " + context.phase);
        // Only the performed phase spawns a droplet, so started and canceled callbacks do not
        // create extras.
        if(context.performed)
        {
            Vector2 pointerPos = Utilities.InputPos(0f);
            Instantiate(dropletPrefab, pointerPos, Quaternion.identity);
        }
    }
}

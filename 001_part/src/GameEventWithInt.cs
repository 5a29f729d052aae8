/*
 * Creatable asset type for events that carry an int payload.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Events/GameEventWithInt")]
public class GameEventWithInt : GameEventWithData<int>
{

}

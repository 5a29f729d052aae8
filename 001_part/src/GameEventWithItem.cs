/*
 * Creatable asset type for events that carry an Item payload.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Events/GameEventWithItem")]
public class GameEventWithItem : GameEventWithData<Item>
{

}

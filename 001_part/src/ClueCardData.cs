/*
 * Item data for a clue card: a card-front prefab, a path prefab, finished and outline symbol
 * sprites, and a card back sprite.
 */
using PathCreation;
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/ClueCardData"))]
public class ClueCardData : ItemData
{
    public GameObject prefab_CardFront;
    public PathCreator prefab_Path;
    public Sprite symbol_Finished;
    public Sprite symbol_Outline;
    public Sprite cardBack;

}

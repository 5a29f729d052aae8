/*
 * Sequenced event that carries an achievement ID, exposed read-only through AchievementID.
 */
using UnityEngine;

[CreateAssetMenu(menuName = ("Data/SequencedEvent/AwardAchievement"))]
public class AwardAchievementEvent : SequencedEvent
{
    [SerializeField] string achievementID;
    [SerializeField] string achievementID_Epic;

    public string AchievementID => achievementID;
}

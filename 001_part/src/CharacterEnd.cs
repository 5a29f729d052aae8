using Spine.Unity;
using TMPro;
using UnityEngine;

/// <summary>
/// One character on the older end-of-game screen: name and pose, stepping in a moment after the one
/// before it.
/// </summary>
public class CharacterEnd : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_Name;
    [SerializeField] private SkeletonGraphic skeletonGraphic;
    [SerializeField] private EntryAnimBase entryAnim;
    [SerializeField] private float delayPerCharacter = 0.3f;

    public void Init(int index, CharacterData characterData)
    {
        text_Name.text = characterData.fullNameBypassHidden;

        skeletonGraphic.Skeleton.SetSkin("skin_" + characterData.spineID);
        skeletonGraphic.Skeleton.SetSlotsToSetupPose();
        skeletonGraphic.AnimationState.SetAnimation(0, "pose_" + characterData.spineID, false);
        skeletonGraphic.AnimationState.SetAnimation(1, "idle", true);

        entryAnim.startDelay = index * delayPerCharacter;
        entryAnim.AnimateIn();
    }
}

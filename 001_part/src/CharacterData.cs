using Spine.Unity;
using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// A visiting character: name, bio texts and images, and the Spine skeleton and skin prefix that
/// draw them.
/// </summary>
[CreateAssetMenu(menuName = ("Data/CharacterData"))]
public class CharacterData : ScriptableObjectWithID
{
    [SerializeField] private string characterName;
    /// <summary>
    /// While this trigger is not set the name shows as "???"; with none the name is never hidden.
    /// </summary>
    public NamedTrigger nameHiddenUntil;

    public bool unlocked = true;

    public SkeletonDataAsset skeletonDataAsset;
    public string spineID;

    public LocalizedString role;
    public LocalizedString bio;
    public string phrase_role;
    public string phrase_bio;

    public Sprite bioImage;
    public Sprite bioImage_Small;
    public Sprite bio_CardImage;
    public Sprite bio_Icon;
    public Sprite bio_TopBackgroundImage;
    public Sprite bio_MainBackgroundImage;

    public string fullNameBypassHidden => characterName;
    public string fullName => nameHiddenUntil != null && !nameHiddenUntil.IsSet() ? "???" : characterName;
}

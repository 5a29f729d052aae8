/*
 * Destroys its GameObject at Start depending on the build, and the build checked here is always
 * GOG. In delete mode the object goes if GOG is in the delete list; in allow mode it survives only
 * if GOG is in the allow list.
 */
using UnityEngine;

public class VersionDependentObjectDeleter : MonoBehaviour
{
    [SerializeField] private bool isDeleteType;
    
    /// <summary>
    /// Only one of the two arrays shows in the inspector, chosen by isDeleteType.
    /// </summary>
    [NaughtyAttributes.ShowIf("isDeleteType")]
    [SerializeField] private BuildVersion[] deleteForTheseVersions;
    
    [NaughtyAttributes.HideIf("isDeleteType")]
    [SerializeField] private BuildVersion[] allowForTheseVersions;

    private void Start()
    {
        // Each check returns a neutral answer in the other mode, so at most one of these branches
        // can destroy the object.
        if (IsForDeletion())
        {
            Destroy(gameObject);
        }

        if (!IsAllowed())
        {
            Destroy(gameObject);
        }
    }

    private bool IsForDeletion()
    {
        if (!isDeleteType) return false;
        
        foreach (BuildVersion version in deleteForTheseVersions)
        {
            if (version == BuildVersion.GOG)
            {
                return true;
            }
        }

        return false;
    }
    
    private bool IsAllowed()
    {
        if (isDeleteType) return true;
        
        foreach (BuildVersion version in allowForTheseVersions)
        {
            if (version == BuildVersion.GOG)
            {
                return true;
            }
        }

        return false;
    }
}

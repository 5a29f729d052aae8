/*
 * Destroys its own game object on enable, either always when demoOnly is set or when IOS is listed
 * in hideInBuildsOfType.
 */
using UnityEngine;

public class GameObjectHider : MonoBehaviour
{
    public BuildType[] hideInBuildsOfType;

    public bool demoOnly;

    void OnEnable()
    {
        if (demoOnly)
        {
            Destroy(gameObject);
            return;
        }
        foreach (BuildType buildType in hideInBuildsOfType)
        {
            if (buildType == BuildType.IOS)
            {
                Destroy(gameObject);
            }
        }
    }
}

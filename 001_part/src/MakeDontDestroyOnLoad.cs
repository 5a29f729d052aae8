using UnityEngine;

/// <summary>
/// Keeps this object across scene loads, from its first Start onward.
/// </summary>
public class MakeDontDestroyOnLoad : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}

using UnityEngine;

public class MagnifyingGlassRotation : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Points at a fixed spot every frame; -135 is the angle offset passed to LookAt2D.
        ExtensionMethods.LookAt2D(transform, new Vector2(0, 10), -135);
    }
}

/*
 * Applies a material to the camera image each frame, falling back to a simpler material and then
 * to a plain copy as frame rate drops. It also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CardAnimEffect : MonoBehaviour
{
    public Material material;
    public Material simplifiedMaterial;
    public bool disableIfStruggling;
    
    private bool disabled;
    bool simplified;
    Material materialToUse;
    
    public GameObject[] toDisable;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        float fps = 1f / Time.smoothDeltaTime;
        // Fps comes from the smoothed frame time: 0.04 s gives 25, which is below 30. Once
        // simplified, the full material never returns.
        if (fps < 30)
        {
            simplified = true;
            materialToUse = simplifiedMaterial;
        }
        else
        {
            if (!simplified)
            {
                materialToUse = material;
            }
        }

        // Below 15 fps, with disableIfStruggling set, the listed objects are deactivated once and
        // the effect stays off from then on.
        if (fps < 15 && disableIfStruggling)
        {
            if (!disabled)
            {
                if (toDisable != null)
                {
                    for (int i = 0; i < toDisable.Length; i++)
                    {
                        toDisable[i].SetActive(false);
                    }
                }
            }

            disabled = true;
        }


        // Once disabled, the image passes through unchanged.
        if (!disabled)
        {
            Graphics.Blit(source, destination, materialToUse);
        }
        else
        {
            Graphics.Blit(source, destination);
        }
    }
}

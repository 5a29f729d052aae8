using System;
using UnityEngine;

public class Card3D : MonoBehaviour
{
    /// <summary>
    /// Invoked once the card's in-animation completes, after the mesh is hidden and the particles
    /// start.
    /// </summary>
    public Action action_OnAnimComplete;

    void Awake()
    {
        // Particles start hidden and only switch on at impact.
        onImpactParticleEffects.SetActive(false);
    }

    public void SetTextureBack(RenderTexture texture)
    {
        // Each call goes through meshRenderer.material, so the texture changes only this
        // renderer's material.
        meshRenderer.material.SetTexture("_Texture_Back", texture);
    }

    public void SetTextureFront(RenderTexture texture)
    {
        meshRenderer.material.SetTexture("_Texture_Front", texture);
    }

    public void Animate()
    {
        anims.AnimateIn(OnAnimatedIn);
    }

    private void OnAnimatedIn()
    {
        Debug.Log("Anim completed");

        // Hide card mesh - particles take care of the animation
        meshRenderer.gameObject.SetActive(false);

        // Particles take care of the animation at the moment
        onImpactParticleEffects.SetActive(true);

        // Run anims
        action_OnAnimComplete?.Invoke();
    }

    [SerializeField] MeshRenderer meshRenderer;
    [SerializeField] AnimationGroup anims;
    [SerializeField] GameObject onImpactParticleEffects;

}

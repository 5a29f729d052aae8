/*
 * Prepares and deals a clue card. Init puts the generated front texture and the clue's back
 * texture on both the card and its reflection. DoAnim records the item as collected and fires the
 * Deal trigger on both animators.
 */
using UnityEngine;

public class CardAnimation : MonoBehaviour
{
    public CluecardTextureCreator cluecardTextureCreator;
    public SkinnedMeshRenderer image_Front;
    public SkinnedMeshRenderer image_Back;
    
    public Animator anim;
    
    public SkinnedMeshRenderer image_Front_Reflection;
    public SkinnedMeshRenderer image_Back_Reflection;

    public Animator anim_Reflection;

    public void Init(ClueData clueData)
    {
        // One generated texture is shared by the front and the front reflection.
        var myTex = cluecardTextureCreator.GetClueTexture(clueData);
        image_Front.material.SetTexture("_MainTex", myTex);
        image_Back.material.SetTexture("_MainTex", clueData.image_Back.texture);

        image_Front_Reflection.material.SetTexture("_MainTex", myTex);
        image_Back_Reflection.material.SetTexture("_MainTex", clueData.image_Back.texture);

    }

    public void DoAnim(ClueData clueData)
    {
        PlayerData.instance.OnItemCollected(clueData.itemID);
        
        anim.SetTrigger("Deal");
        anim_Reflection.SetTrigger("Deal");
    }
}

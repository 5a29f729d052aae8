/*
 * Face icon for one required die. SetDice shows the sprite that DiceFaceData returns for an index,
 * and AnimateOut forwards to the SimpleAnimation with an optional callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetDice : MonoBehaviour
{
	[SerializeField]
	private DiceFaceData faceData;
	[SerializeField]
    private Image image_DiceFace;

    [SerializeField]
    private SimpleAnimation anim;

    public void SetDice(int diceIndex)
    {
        image_DiceFace.sprite = faceData.GetFace(diceIndex);
    }

    public void AnimateOut(System.Action onComplete = null)
    {
        anim.AnimateOut(onComplete);
    }
}

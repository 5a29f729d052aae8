/*
 * Shrinks this object to zero scale over half a second, starting one second after Start.
 */
using UnityEngine;

public class ZoomOutShop : MonoBehaviour
{
    private void Start()
    {
        LeanTween.delayedCall(1f, MoveOut);
    }

    void MoveOut()
    {
        float time = .5f;
        float endscale = 0f;
        Vector3 endSize = Vector3.one * endscale;
        LeanTween.scale(this.gameObject, endSize, time);
    }
}

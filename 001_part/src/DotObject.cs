/*
 * UI dot on a path that fades its canvas group toward a target alpha each frame and can animate
 * out, then hide itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DotObject : MonoBehaviour
{
    // Set in inspector 
    [SerializeField] CanvasGroup canvasGroup;
    [SerializeField] Image image;
    [SerializeField] SimpleAnimation anim;

    public float distance { get; private set; } // Get the distance this dot is along the path

    private float targetAlpha = 1;
    public bool isDone { get; private set; }

    void Awake()
    {
        // Replaces any inspector-set animation with the SimpleAnimation on this GameObject.
        anim = GetComponent<SimpleAnimation>();
    }

    public void SetDistance(float newDist)
    {
        distance = newDist;
    }

    public void Hide()
    {
        canvasGroup.alpha = 0;
        image.gameObject.SetActive(false);
    }

    public void Show()
    {
        // Starts transparent; Update then fades it toward targetAlpha.
        canvasGroup.alpha = 0;
        image.gameObject.SetActive(true);
    }

    public void MarkAsDone()
    {
        isDone = true; // Doesn't do anything at present - could be used to do a special sprite swap...
        AnimateOut();
    }

    public void CancelAnimations()
    {
        anim.Cancel();
    }

    public void AnimateOut()
    {
        anim.AnimateOut(Hide);
    }

    public void SetAlpha(float alpha)
    {
        targetAlpha = alpha;
    }

    private void Update()
    {
        Mathf.Approximately(canvasGroup.alpha, targetAlpha);
        float diff = targetAlpha - canvasGroup.alpha;
        float speed = 1;
        float res = diff * speed;
        Mathf.Lerp(0, 1, res);

        // Moves alpha by the remaining gap times deltaTime, easing out; from 0 toward 1 at 60 fps,
        // the first frame adds about 0.017.
        canvasGroup.alpha += diff * speed * Time.deltaTime;
    }
}

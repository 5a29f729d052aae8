/*
 * Fades an image out while its object moves and back in while it rests. The result is scaled by a
 * multiplier that Play and Stop tween toward 1 or 0 over one second.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaBasedOnMovementSpeed : MonoBehaviour
{
    [SerializeField] private Image img;

    private float alpha;
    private Vector2 prevPos;
    private float multiplier;

    private void Start()
    {
        Color _c = img.color;
        _c.a = 0;
        img.color = _c;
        alpha = img.color.a;
        prevPos = transform.position;
    }

    public void Play()
    {
        LeanTween.cancel(this.gameObject);
        LeanTween.value(this.gameObject, multiplier, 1, 1).setOnUpdate(OnUpdateMultiplier);
    }

    public void Stop()
    {
        LeanTween.cancel(this.gameObject);
        LeanTween.value(this.gameObject, multiplier, 0, 1).setOnUpdate(OnUpdateMultiplier);
    }

    private void OnUpdateMultiplier(float newMulti)
    {
        multiplier = newMulti;
    }

    private void Update()
    {
        float velocity = Vector2.Distance(transform.position, prevPos);

        // Each unit moved since the last frame removes 1.8 alpha, and recovery is 1.2 per second;
        // moving 0.1 units drops alpha by 0.18 in one frame, which takes 0.15 seconds to regain.
        alpha -= velocity * 1.8f;
        if (alpha < 1)
            alpha += 1.2f * Time.deltaTime;
        alpha = Mathf.Clamp01(alpha);

        Color c = img.color;
        c.a = alpha * multiplier;
        img.color = c;

        prevPos = transform.position;
    }
}

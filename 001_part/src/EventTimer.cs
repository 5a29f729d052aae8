using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The older explore and dread meters: tokens earned fly to the meter and fill it, optionally also
/// over time while the timer plays; the meter is ready once it holds the required tokens.
/// </summary>
public class EventTimer : MonoBehaviour
{
    public float tokensRequired = 10f;
    public float currentTokens;

    [SerializeField] private float tokensPerSecond;
    [SerializeField] private TokenEffect tokenEffect;
    [SerializeField] private Image image_Fill;
    [SerializeField] private GameEvent onReadyEvent;

    /// <summary>
    /// Time it takes a token to fly from where it was earned to the meter.
    /// </summary>
    private const float tokenFlightTime = 1.4f;

    private bool isPlaying = true;
    private bool wasReady;

    private void Start()
    {
        wasReady = IsReady();
        UpdateDisplay();
    }

    private void Update()
    {
        if (isPlaying && tokensPerSecond > 0 && currentTokens < tokensRequired)
            currentTokens = Mathf.Min(tokensRequired, currentTokens + tokensPerSecond * Time.deltaTime);

        UpdateDisplay();

        if (!wasReady && IsReady())
        {
            wasReady = true;
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.exploreReady);
            if (onReadyEvent != null)
                onReadyEvent.Raise();
        }
    }

    public bool IsReady()
    {
        return currentTokens >= tokensRequired;
    }

    public void Play()
    {
        isPlaying = true;
    }

    /// <summary>
    /// Empties the meter; with pause set it stays stopped until Play.
    /// </summary>
    public void Reset(bool pause)
    {
        currentTokens = 0;
        wasReady = false;
        isPlaying = !pause;
        UpdateDisplay();
    }

    /// <summary>
    /// With waitForTokens, the meter fills when the flying tokens arrive instead of at once.
    /// </summary>
    public void EarnTokens(float amount, Vector3 worldPos, bool waitForTokens = false)
    {
        if (tokenEffect != null)
            tokenEffect.DoEffect(Mathf.RoundToInt(amount), worldPos);

        if (waitForTokens)
            LeanTween.delayedCall(gameObject, tokenFlightTime, () => currentTokens += amount);
        else
            currentTokens += amount;
    }

    private void UpdateDisplay()
    {
        if (image_Fill != null)
            image_Fill.fillAmount = Mathf.Clamp01(currentTokens / tokensRequired);
    }
}

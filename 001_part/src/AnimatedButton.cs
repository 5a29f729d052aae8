/*
 * Drives a button that steps through a sequence of symbols using sprite frames from buttonAnims. A
 * click starts a "down" playback forward in time; when that ends, the symbol index advances and
 * the new symbol's "up" frames play backwards to rest, after which onPressed fires. Update moves a
 * signed timer t, maps it to a frame index, and UpdateDisplay swaps the main and magic sprites.
 * PlayOnComplete overlays a completion sprite and blocks clicks until its in and out animations
 * have both finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimatedButton : MonoBehaviour
{
    public ButtonAnims buttonAnims;
    public Image image_Magic;
    Image image;
    public Image image_Complete;
    public EntryAnimBase completeAnim;

    Button button;

    float fps = 120;

    /// <summary>
    /// Starts at -1 so the first click flips it to +1, the forward "down" leg.
    /// </summary>
    int direction = -1;

    public int currentSymbolIndex;
    float t;
    float easedTime;
    int frameIndex;
    bool isPlaying;

    bool isPlayingCompleteAnim;

    public delegate void OnPressedCallback();
    public event OnPressedCallback onPressed;

    void Awake()
    {
        image = GetComponent<Image>();
        image_Complete.gameObject.SetActive(false);
        UpdateDisplay();
    }

    void OnEnable()
    {
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    private void OnDisable()
    {
        button.onClick.RemoveListener(OnClick);
    }

    public int GetValue()
    {
        return currentSymbolIndex;
    }

    void OnClick()
    {
        Debug.Log("Clicked " + gameObject.name);

        // Clicks during either animation are ignored rather than queued.
        if (!isPlaying && !isPlayingCompleteAnim)
        {
            direction *= -1;
            isPlaying = true;

            SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.woodScrape, 1, UnityEngine.Random.Range(0.9f, 1.1f));
        }
    }
    void Update()
    {
        if (isPlaying)
        {
            t += Time.deltaTime * direction;
            float length;
            if (direction > 0)
            {
                length = buttonAnims.GetLengthDown(currentSymbolIndex) / fps;
            }
            else
            {
                length = buttonAnims.GetLengthUp(currentSymbolIndex) / fps;
            }

            // length is in seconds, the frame count over fps: 30 frames at 120 fps is 0.25 s, so t
            // = 0.125 gives linearTime 0.5 and frameIndex floor(0.5 * 29) = 14.
            float linearTime = t / length;
            easedTime = Mathf.Clamp01(Easings.Linear(linearTime));

            if (direction > 0)
            {
                frameIndex = Mathf.FloorToInt(easedTime * (buttonAnims.GetLengthDown(currentSymbolIndex) - 1));
            }
            else
            {
                frameIndex = Mathf.FloorToInt(easedTime * (buttonAnims.GetLengthUp(currentSymbolIndex) - 1));
            }

            //End, half way through
            if (direction > 0 && linearTime >= 1)
            {
                // At the end of the down leg the timer is set to the full up length so the up leg
                // counts back to 0. That length comes from the symbol just finished, before the
                // index advances and wraps to 0 past the last anim.
                direction *= -1;
                t = buttonAnims.GetLengthUp(currentSymbolIndex) / fps;
                currentSymbolIndex += 1;

                if (currentSymbolIndex >= buttonAnims.anims.Length)
                {
                    currentSymbolIndex = 0;
                }

                frameIndex = buttonAnims.GetLengthUp(currentSymbolIndex) - 1;
            }
            //End, fully complete, back at resting
            else if (direction < 0 && linearTime <= 0)
            {
                isPlaying = false;
                frameIndex = 0;

                onPressed?.Invoke();
            }

            UpdateDisplay();
        }
    }

    void UpdateDisplay()
    {
        if (direction > 0)
        {
            image.sprite = buttonAnims.GetSpriteDown(currentSymbolIndex, frameIndex);
            image_Magic.sprite = buttonAnims.GetSpriteDownMagic(currentSymbolIndex, frameIndex);

        }
        else
        {
            image.sprite = buttonAnims.GetSpriteUp(currentSymbolIndex, frameIndex);
            image_Magic.sprite = buttonAnims.GetSpriteUpMagic(currentSymbolIndex, frameIndex);

        }
    }

    public void PlayOnComplete()
    {
        isPlayingCompleteAnim = true;
        image_Complete.gameObject.SetActive(true);
        image_Complete.sprite = buttonAnims.GetSpriteComplete(currentSymbolIndex);
        completeAnim.AnimateIn(OnCompleteDone);
    }

    void OnCompleteDone()
    {
        completeAnim.AnimateOut(OnCompleteDone2);
    }

    void OnCompleteDone2()
    {
        isPlayingCompleteAnim = false;
        image_Complete.gameObject.SetActive(false);
    }
}

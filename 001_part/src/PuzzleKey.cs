using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One key on the key puzzle's ring, pointing at the lock in the middle. Clicking pushes it into the
/// lock to try it; a wrong key is sent home when the puzzle reshuffles the ring.
/// </summary>
public class PuzzleKey : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image image_Key;
    [SerializeField] private Image image_KeyEnd;
    [SerializeField] private float ringRadius = 300f;
    [SerializeField] private float lockRadius = 80f;

    public int positionIndex { get; private set; }
    public int keyEndIndex { get; private set; }

    private KeyPuzzle keyPuzzle;
    private float degreesPerPosition;
    private bool canClick;

    public void Init(KeyPuzzle _keyPuzzle, int _positionIndex, float _degreesPerPosition)
    {
        keyPuzzle = _keyPuzzle;
        degreesPerPosition = _degreesPerPosition;
        SetPositionIndex(_positionIndex);

        transform.localPosition = GetPosition(ringRadius);
        transform.localEulerAngles = new Vector3(0, 0, GetAngle());
        transform.localScale = Vector3.zero;
        LeanTween.scale(gameObject, Vector3.one, 0.5f).setEase(LeanTweenType.easeOutBack).setOnComplete(() => canClick = true);
    }

    public void SetKey(int _keyEndIndex, Sprite keySprite, Sprite keyEndSprite)
    {
        keyEndIndex = _keyEndIndex;
        image_Key.sprite = keySprite;
        image_KeyEnd.sprite = keyEndSprite;
    }

    public void SetPositionIndex(int index)
    {
        positionIndex = index;
    }

    public void ReturnHome()
    {
        LeanTween.cancel(gameObject);
        LeanTween.moveLocal(gameObject, GetPosition(ringRadius), 0.5f).setEase(LeanTweenType.easeOutCubic);
        LeanTween.rotateZ(gameObject, GetAngle(), 0.5f).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => canClick = true);
    }

    public void BounceKey(float delay)
    {
        LeanTween.scale(gameObject, Vector3.one * 1.1f, 0.1f).setDelay(Mathf.Max(0f, delay)).setLoopPingPong(1);
    }

    /// <summary>
    /// The right key turns in the lock and stays; every other key shrinks away and is removed.
    /// </summary>
    public void OnCompleted(bool wasCorrect)
    {
        canClick = false;
        LeanTween.cancel(gameObject);

        if (wasCorrect)
        {
            LeanTween.rotateZ(gameObject, GetAngle() + 90f, 0.5f).setEase(LeanTweenType.easeInOutCubic);
        }
        else
        {
            LeanTween.scale(gameObject, Vector3.zero, 0.4f).setEase(LeanTweenType.easeInCubic).setOnComplete(() => Destroy(gameObject));
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!canClick)
            return;

        canClick = false;
        SoundManager.PlayRandom(SoundManager.Instance.sfx.keyWhooshes, 1f);
        keyPuzzle.BounceOtherKeys(this);
        LeanTween.moveLocal(gameObject, GetPosition(lockRadius), 0.3f).setEase(LeanTweenType.easeInCubic).setOnComplete(TryInLock);
    }

    private void TryInLock()
    {
        keyPuzzle.TryKey(this);
    }

    /// <summary>
    /// Position 0 is at the top of the ring; the key's end points in towards the centre.
    /// </summary>
    private Vector3 GetPosition(float radius)
    {
        float angle = positionIndex * degreesPerPosition * Mathf.Deg2Rad;
        return new Vector3(Mathf.Sin(angle), Mathf.Cos(angle), 0f) * radius;
    }

    private float GetAngle()
    {
        return -positionIndex * degreesPerPosition;
    }
}

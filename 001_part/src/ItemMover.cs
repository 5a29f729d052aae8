using UnityEngine;
using Vector2 = UnityEngine.Vector2;
using Vector3 = UnityEngine.Vector3;

public class ItemMover : MonoBehaviour
{
    /// <summary>
    /// Filled lazily on first read from the Item on the same object; it is read only when choosing
    /// a sound.
    /// </summary>
    private ItemData _itemData;
    
    public System.Action<MovementType> onFinishedMoving;
    
    private ItemData itemData 
    {
        get 
        {
            if (_itemData == null)
                _itemData = GetComponent<Item>().itemData;
            return _itemData;
        }
    }

    public Vector3 destinationPos { get; private set; }

    #region MoveTo
    public void MoveTo(Vector3 newPos, MovementType movementType)
    {
        MoveTo(newPos, null, movementType);
    }
    public void MoveTo(Vector3 newPos, System.Action onComplete, MovementType movementType) 
    {
        // Default duration is distance at one unit per second, capped at 0.5 s: 0.3 units gives
        // 0.3 s and 2 units gives 0.5 s. The core method may shorten it further.
        float dist = Vector3.Distance(newPos, transform.position);
        float metersPerSec = 1;
        float time = Mathf.Min(0.5f, dist / metersPerSec);
        MoveTo(newPos, time, onComplete, movementType);
    }

    public void MoveTo(Vector3 newPos, float time, MovementType movementType)
    {
        MoveTo(newPos, time, null, movementType);
    }

    public void MoveTo(Vector3 newPos, bool instant, MovementType movementType)
    {
        // instant maps to time 0, which the core method treats as a jump.
        if (instant)
            MoveTo(newPos, 0, null, movementType);
        else
            MoveTo(newPos, null, movementType);
    }
    
    public void MoveTo(Vector3 newPos, System.Action onComplete, bool instant, MovementType movementType)
    {
        if (instant)
            MoveTo(newPos, 0, onComplete, movementType);
        else   
            MoveTo(newPos, onComplete, movementType);
    }

    public void MoveTo(Vector3 newPos, float time, System.Action onComplete, MovementType movementType)
    {
        destinationPos = newPos;

        // Cancelling first keeps an earlier move from still running against this one.
        LeanTween.cancel(gameObject);

        // Zero time, or already being at the target in x and y (z is not compared), sets the
        // position directly and reports arrival within this call, with no sound.
        if (time == 0 || (Mathf.Approximately(transform.position.x, newPos.x) && Mathf.Approximately(transform.position.y, newPos.y))) 
        {
            transform.position = newPos;
            OnReachedPos(onComplete, movementType);
            return; 
        }

        // Duration is capped at half the distance: moving 0.4 units with time 0.5 takes 0.2 s.
        time = Mathf.Min(Vector2.Distance(transform.position, newPos) * 0.5f, time);

        LeanTween.moveX(gameObject, newPos.x, time).setEase(LeanTweenType.easeOutCubic);
        // Only the Y tween carries the arrival callback; all three share the same duration and
        // ease, so they finish together.
        LeanTween.moveY(gameObject, newPos.y, time).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => { OnReachedPos(onComplete, movementType); });
        LeanTween.moveZ(gameObject, newPos.z, time).setEase(LeanTweenType.easeOutCubic);

        PlaySFX();
    }
    #endregion

    #region MoveLocal
    /// <summary>
    /// Added to the object the first time a local move asks for sorting, then reused.
    /// </summary>
    private SortOrderOverride sortOrderOverride;
    public void MoveLocal(Vector3 newPos, bool overrideSorting, MovementType movementType) 
    {
        MoveLocal(newPos, overrideSorting, null, movementType);
    }
    public void MoveLocal(Vector3 newPos, bool overrideSorting, System.Action onComplete, MovementType movementType) 
    {
        float dist = Vector3.Distance(newPos, transform.localPosition);
        float metersPerSec = 1;
        float time = Mathf.Min(0.5f, dist / metersPerSec);
        MoveLocal(newPos, overrideSorting, time, onComplete, movementType);
    }
    public void MoveLocal(Vector3 newPos, bool overrideSorting, float time, MovementType movementType) 
    {
        MoveLocal(newPos, overrideSorting, time, null, movementType);
    }
    public void MoveLocal(Vector3 newPos, bool overrideSorting, bool instant, MovementType movementType) 
    {
        if (instant)
            MoveLocal(newPos, overrideSorting, 0, null, movementType);
        else 
            MoveLocal(newPos, overrideSorting, null, movementType);
    }
    public void MoveLocal(Vector3 newPos, bool overrideSorting, System.Action onComplete, bool instant, MovementType movementType) 
    {
        if (instant)
            MoveLocal(newPos, overrideSorting, 0, onComplete, movementType);
        else 
            MoveLocal(newPos, overrideSorting, onComplete, movementType);
    }

    public void MoveLocal(Vector3 newPos, bool overrideSorting, float time, System.Action onComplete, MovementType movementType) 
    {
        destinationPos = newPos;

        LeanTween.cancel(gameObject);

        // As in the world-space version: zero time or an x/y match jumps, reports arrival at once,
        // and skips sorting and sound.
        if (time == 0 || (Mathf.Approximately(transform.localPosition.x, newPos.x) && Mathf.Approximately(transform.localPosition.y, newPos.y))) 
        {
            transform.localPosition = newPos;
            OnReachedPos(onComplete, movementType);
            return; 
        }

        // A move without the override clears any override left on from an earlier move.
        if (overrideSorting) 
        {
            if (sortOrderOverride == null)
                sortOrderOverride = gameObject.AddComponent<SortOrderOverride>();
            sortOrderOverride.DisplayOnTop();
        }
        else if (sortOrderOverride != null) 
        {
            sortOrderOverride.ResetSorting();
        }

        // Local moves cap duration at 0.005 per unit: 100 local units take at most 0.5 s, and 40
        // units take at most 0.2 s.
        time = Mathf.Min(Vector2.Distance(transform.localPosition, newPos) * 0.005f, time);

        LeanTween.moveLocalX(gameObject, newPos.x, time).setEase(LeanTweenType.easeOutCubic);
        LeanTween.moveLocalY(gameObject, newPos.y, time).setEase(LeanTweenType.easeOutCubic).setOnComplete(() => { OnReachedPos(onComplete, movementType);});
        LeanTween.moveLocalZ(gameObject, newPos.z, time).setEase(LeanTweenType.easeOutCubic);

        PlaySFX();
    }
    #endregion

    private void PlaySFX()
    {
        if (itemData.itemType == ItemType.Book || itemData.itemType == ItemType.Paper || itemData.itemType == ItemType.Map)
            SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.paperSlides, 0.2f, Random.Range(0.9f, 1.1f));
    }
    
    private void OnReachedPos(System.Action onComplete, MovementType movementType)
    {
        // Sorting is reset before the callbacks run, so listeners see the item at its normal
        // sorting.
        if (sortOrderOverride != null)
            sortOrderOverride.ResetSorting();
        onComplete?.Invoke();
        onFinishedMoving?.Invoke(movementType);
    }

    public void StopMovement()
    {
        // Only the tweens are cancelled; any sorting override stays as it is and no arrival
        // callback runs here.
        LeanTween.cancel(gameObject);
    }
}

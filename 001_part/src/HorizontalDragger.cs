/*
 * Lets the player drag an object sideways, clamping its local x between two extents and pinning y
 * to its height when the drag began. Pointer-down records the offset to the pointer, Update moves
 * the object while dragging, and end-drag saves the position and stops the looping drag sound. The
 * loop's volume follows how far the object moved each frame, and a one-shot sound plays when it
 * hits either extent.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HorizontalDragger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerDownHandler
{
    [SerializeField]
    float leftExtent;
    [SerializeField]
    float rightExtent;

    [SerializeField]
    PositionSaver positionSaver;

    [SerializeField]
    AudioClip dragSFX;
    [SerializeField]
    private AudioClip onReachExtentSFX;

    Vector2 positionOffset;
    float yPos;

    AmbientLoopSource dragLoop;

    float lastXForVolumeSetting;
    float prevX;

    bool dragging;

    public delegate void OnEndDragEvent();
    public static event OnEndDragEvent onEndDrag;

    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Keeping the offset stops the object jumping so that its pivot sits under the
            // pointer.
            positionOffset = (Vector2)transform.position - Utilities.InputPos(0);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragging = true;
        yPos = transform.localPosition.y;

        if(dragLoop==null && dragSFX != null)
        {
            lastXForVolumeSetting = transform.localPosition.x;
            // The loop starts silent at a random point in the clip; Update raises its volume with
            // movement.
            dragLoop = SoundManager.PlayAmbientSFXLoop(dragSFX, 0.2f, 0f, UnityEngine.Random.Range(0f, dragSFX.length));
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        
    }

    private void Update()
    {
        if (dragging)
        {
            transform.position = Utilities.InputPos(0) + positionOffset;

            float deltaX = Mathf.Abs(transform.localPosition.x - prevX);

            Vector3 pos = transform.localPosition;
            if (pos.x <= leftExtent)
            {
                pos.x = leftExtent;

                // The sound plays only on the frame the object reaches the extent from inside,
                // louder for faster hits: a 5-unit jump gives volume 0.5, capped at 1.5.
                if(onReachExtentSFX != null && prevX > leftExtent)
                {
                    SoundManager.PlaySingleWithPitch(onReachExtentSFX, Mathf.Clamp(deltaX * 0.1f, 0f, 1.5f), UnityEngine.Random.Range(0.8f, 1.2f));
                }
            }

            if (pos.x >= rightExtent)
            {
                pos.x = rightExtent;

                if (onReachExtentSFX != null && prevX < rightExtent)
                {
                    SoundManager.PlaySingleWithPitch(onReachExtentSFX, Mathf.Clamp(deltaX * 0.1f, 0f, 1.5f), UnityEngine.Random.Range(0.8f, 1.2f));
                }
            }

            pos.y = yPos;

            transform.localPosition = pos;

            if (dragLoop!=null)
            {
                float deltaDiff = Mathf.Abs(pos.x - lastXForVolumeSetting);
                float currentVolume = dragLoop.audioSource.volume;
                float newVolume = Mathf.Clamp01(deltaDiff);

                // Eases toward the new volume; at 60 fps deltaTime*10 is about 0.17 per frame.
                SoundManager.SetAmbientVolume(Mathf.Lerp(currentVolume, newVolume, Mathf.Clamp01(Time.deltaTime*10f)), dragLoop);

                lastXForVolumeSetting = pos.x;
            }

            prevX = pos.x;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragging = false;
        onEndDrag?.Invoke();
        positionSaver.SavePosition();

        if (dragLoop != null)
        {
            SoundManager.StopSFXLoop(dragLoop, 0.2f);
            dragLoop = null;
        }
    }
}

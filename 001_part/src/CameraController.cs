/*
 * Moves and zooms a set of cameras together with LeanTween. Zoom factor and position are tweened
 * separately, and each update pushes the same value to every CameraSizeHandler. currentZoomFactor
 * and currentPos hold the last applied values, so each new tween starts where the previous one
 * stopped. SetPosition marks every camera as animating, and the move's delayed callback clears the
 * mark.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Rendering.PostProcessing;

public class CameraController : MonoBehaviour
{
    public CameraSizeHandler[] cameras;
    public Camera camera_Desk;
    public PostProcessVolume PPV;
    
    public RectTransform deskRT;

    private Vector3 currentPos;

    private float currentZoomFactor = 1;

    private int zoomTweenId = -1;
    private int posTweenId = -1;
    private int moveDoneId = -1;

    private float startingCamSize = 5.4f;

    private void Awake()
    {
        PPV.weight = 0;
        currentPos = Vector3.zero;

        // A time of 0 applies the unzoomed, centred view at startup.
        SetZoom(currentZoomFactor, 0);
        SetPosition(currentPos, 0);
    }

    public void ZoomIn(float time)
    {
        SetZoom(0.65f, time);
        SetPosition(deskRT.position, time);
    }
    
    public void ZoomOut(float time)
    {
        if (currentZoomFactor != 1)
        {
            SetZoom(1, time);
            SetPosition(Vector3.zero, time);
        }
    }
    
    public void DoExploreZoom(float time)
    {
        var myPos = Vector3.zero;
        if (Mouse.current != null)
        {
            myPos = camera_Desk.ScreenToWorldPoint(Mouse.current.position.ReadValue());
        }

        // Zooms deep toward the mouse's world point with post-processing at full weight, then
        // OnFinishedExploreZoom snaps back instantly.
        PPV.weight = 1;
        SetZoom(0.02f, time);
        SetPosition(myPos, time);
        
        LeanTween.delayedCall(time, OnFinishedExploreZoom);
    }

    void OnFinishedExploreZoom()
    {
        PPV.weight = 0;
        SetZoom(1, 0);
        SetPosition(Vector3.zero, 0);
    }

    void SetZoom(float zoomFactor, float time)
    {
        LeanTween.cancel(zoomTweenId);
        zoomTweenId = LeanTween.value(gameObject, currentZoomFactor, zoomFactor, time)
            .setOnUpdate(OnUpdateZoom).id;
    }

    void OnUpdateZoom(float val)
    {
        currentZoomFactor = val;
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].SetZoom(val);
        }
    }

    void SetPosition(Vector3 pos, float time)
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].animating = true;
        }
        
        // Z is pinned to -10 for the target here and again on every tween update.
        pos.z = -10;
        LeanTween.cancel(posTweenId);
        // Cancelling the old completion call means only the latest move clears the animating
        // flags, not an earlier, shorter one.
        LeanTween.cancel(moveDoneId);
        posTweenId = LeanTween.value(gameObject, currentPos, pos, time)
            .setOnUpdate(val => { OnUpdatePos(val); }).id;
        
        moveDoneId = LeanTween.delayedCall(time, OnFinishedMove).id;
    }

    void OnFinishedMove()
    {
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].animating = false;
        }
    }

    void OnUpdatePos(Vector3 pos)
    {
        pos.z = -10;
        currentPos = pos;
        for (int i = 0; i < cameras.Length; i++)
        {
            cameras[i].transform.position = pos;
        }
    }
}

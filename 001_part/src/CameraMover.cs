using System;
using UnityEngine;

/// <summary>
/// Moves this object (the camera rig) between the scene's CameraPositions by camera mode, starting
/// at the mode kept in the current save.
/// </summary>
public class CameraMover : MonoBehaviour
{
    public static event Action<CameraPosition> onMovedCamera;
    public static CameraMode currentCameraMode { get; private set; }

    [SerializeField] private CameraPosition[] cameraPositions;
    [SerializeField] private float moveTime = 0.5f;

    private void Start()
    {
        SetCameraModeInstant(PlayerData.currentSave.currentCameraMode);
    }

    public void SetCameraMode(CameraMode cameraMode)
    {
        CameraPosition target = SetMode(cameraMode);
        LeanTween.move(gameObject, GetTargetPos(target), moveTime).setEase(LeanTweenType.easeInOutCubic);
        onMovedCamera?.Invoke(target);
    }

    public void SetCameraModeInstant(CameraMode cameraMode)
    {
        CameraPosition target = SetMode(cameraMode);
        transform.position = GetTargetPos(target);
        onMovedCamera?.Invoke(target);
    }

    private CameraPosition SetMode(CameraMode cameraMode)
    {
        LeanTween.cancel(gameObject);
        currentCameraMode = cameraMode;
        PlayerData.currentSave.currentCameraMode = cameraMode;
        return Array.Find(cameraPositions, p => p.cameraMode == cameraMode);
    }

    /// <summary>
    /// The camera keeps its own depth.
    /// </summary>
    private Vector3 GetTargetPos(CameraPosition target)
    {
        Vector3 pos = target.transform.position;
        pos.z = transform.position.z;
        return pos;
    }
}

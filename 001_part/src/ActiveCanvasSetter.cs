/*
 * Makes its configured canvas type the active canvas each time this object is enabled.
 */
using UnityEngine;

public class ActiveCanvasSetter : MonoBehaviour
{
    [SerializeField] private CanvasType canvasType;

    private void OnEnable()
    {
        ActiveCanvasHandler.SetActiveCanvas(canvasType);
    }
}

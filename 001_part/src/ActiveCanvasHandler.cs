/*
 * Keeps the current canvas and menu overlay as static state and keeps input in step with the
 * canvas. Switching canvas turns off the input action map of the old canvas and turns on the map
 * of the new one. It then raises onActiveCanvasChanged, so listeners hear of the change only after
 * input has switched.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class ActiveCanvasHandler
{
    public delegate void OnActiveCanvasChangedEvent(CanvasType newActiveCanvas);
    public static event OnActiveCanvasChangedEvent onActiveCanvasChanged;

    public static MenuOverlayContainer activeMenu
    {
        get;
        private set;
    }
    public static CanvasType activeCanvas
    {
        get;
        private set;
    }
    private static CanvasType prevActiveCanvas;
    /// <summary>
    /// Canvases missing from this map switch no input map. MainGame and ItemInspect share Gameplay,
    /// so moving between them deactivates and then reactivates the same map.
    /// </summary>
    private static Dictionary<CanvasType, InputActionMap> dict_ActionMaps = new Dictionary<CanvasType, InputActionMap>()
    {
        { CanvasType.Settings, InputManager.controls.Settings },
        { CanvasType.MainGame, InputManager.controls.Gameplay },
        { CanvasType.ItemInspect, InputManager.controls.Gameplay },
        { CanvasType.EndGame, InputManager.controls.UI }
    };

    public static void SetActiveMenu(MenuOverlayContainer newActiveMenu)
    {
        activeMenu = newActiveMenu;
    }

    public static void SetActiveCanvas(CanvasType newActiveCanvas)
    {
        Debug.Log("SET ACTIVE CANVAS " + newActiveCanvas.ToString());
        // This reads activeCanvas before it is reassigned; on the first call it holds the enum's
        // default value.
        if (dict_ActionMaps.ContainsKey(activeCanvas))
            InputManager.DeactivateActionMap(dict_ActionMaps[activeCanvas]);

        activeCanvas = newActiveCanvas;

        if (dict_ActionMaps.ContainsKey(newActiveCanvas))
            InputManager.ActivateActionMap(dict_ActionMaps[newActiveCanvas]);

        onActiveCanvasChanged?.Invoke(newActiveCanvas);
    }
}

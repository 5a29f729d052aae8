/*
 * Chooses and applies cursor textures by CursorType and keeps the choice in static state, so any
 * code can change the cursor without a reference. CursorWithHotspot picks a texture and hotspot
 * from the control scheme and the screen height. CursorManager maps each CursorType to one of
 * these in a dictionary built from the singleton's inspector fields, applies it through Unity's
 * Cursor API and mirrors it to a registered SoftwareCursor. Hover and grab interact: during a grab
 * a hover cursor is only remembered, and the standard cursor falls back to that hover cursor when
 * one is active. Visibility is recomputed on settings changes, control changes and show/hide
 * calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using NaughtyAttributes;

/// <summary>
/// One cursor look: full and low-res textures, plus optional gamepad variants that are used only
/// when controllerUsesDifferentCursor is on.
/// </summary>
[System.Serializable]
public class CursorWithHotspot
{
    [SerializeField] private Texture2D cursorTexture;
    [SerializeField] private Texture2D cursorTexture_LowRes;
    [SerializeField] private Vector2 hotspot;

    [SerializeField] private bool controllerUsesDifferentCursor = false;
    [SerializeField][ShowIf("controllerUsesDifferentCursor")][AllowNesting] private Texture2D cursorTexture_Controller;
    [SerializeField][ShowIf("controllerUsesDifferentCursor")][AllowNesting] private Texture2D cursorTexture_Controller_LowRes;
    [SerializeField][ShowIf("controllerUsesDifferentCursor")][AllowNesting] private Vector2 hotspot_Controller;

    /// <summary>
    /// A current resolution taller than 1080 gets the full texture, and 1080 or less gets the
    /// low-res one. The gamepad variants apply only when the gamepad scheme is active and the flag
    /// is set.
    /// </summary>
    public Texture2D GetTexture()
    {
        if(InputManager.currentControlScheme == ControlScheme.gamepadScheme && controllerUsesDifferentCursor)
        {
            if (Screen.currentResolution.height > 1080)
            {
                return cursorTexture_Controller;
            }
            else
            {
                return cursorTexture_Controller_LowRes;
            }
        }
        else
        {
            if (Screen.currentResolution.height > 1080)
            {
                return cursorTexture;
            }
            else
            {
                return cursorTexture_LowRes;
            }
        }
    }

    /// <summary>
    /// Follows the same branches as GetTexture, so texture and hotspot stay paired. In the low-res
    /// cases the stored hotspot is halved, so (32, 8) becomes (16, 4) at a height of 1080.
    /// </summary>
    public Vector2 GetHotspot()
    {
        if (InputManager.currentControlScheme == ControlScheme.gamepadScheme && controllerUsesDifferentCursor)
        {
            if (Screen.currentResolution.height > 1080)
            {
                return hotspot_Controller;
            }
            else
            {
                return hotspot_Controller * 0.5f;
            }
        }
        else
        {
            if (Screen.currentResolution.height > 1080)
            {
                return hotspot;
            }
            else
            {
                return hotspot * 0.5f;
            }
        }
    }
}



public class CursorManager : PersistentSingleton<CursorManager>
{
    [SerializeField] private CursorWithHotspot cursor_Standard;
    [SerializeField] private CursorWithHotspot cursor_ButtonHand;

    [SerializeField] private CursorWithHotspot cursor_PageTurnLeft;
    [SerializeField] private CursorWithHotspot cursor_PageTurnRight;

    [SerializeField] private CursorWithHotspot cursor_GrabHand;
    [SerializeField] private CursorWithHotspot cursor_GrabHandFull;

    [SerializeField] private CursorWithHotspot cursor_Text;

    [SerializeField] private CursorWithHotspot cursor_NoEntry;
    [SerializeField] private CursorWithHotspot cursor_PetCat;

    [SerializeField] private CursorWithHotspot cursor_CloseBookLeft;
    [SerializeField] private CursorWithHotspot cursor_CloseBookRight;

    /// <summary>
    /// Built once. UpdateStandardCursor can replace the Standard entry, and ResetStandardCursor
    /// puts the inspector value back.
    /// </summary>
    private static Dictionary<CursorType, CursorWithHotspot> cursorDictionary;
    /// <summary>
    /// The last look applied; it is reapplied when a software cursor registers.
    /// </summary>
    private static CursorWithHotspot currentCursor;

    public static CursorType currentCursorType { get; private set; }
    /// <summary>
    /// Together with currentMouseCursorType, remembers the hovered cursor so SetStandardCursor can
    /// return to it, for example when a grab ends over a hovered button.
    /// </summary>
    private static bool mouseCursorActive = false;
    /// <summary>
    /// While true, hover enter and exit only update the remembered hover state and leave the shown
    /// cursor alone.
    /// </summary>
    private static bool grabbing = false;

    private static CursorType currentMouseCursorType;
    /// <summary>
    /// Master switch set by HideCursor and ShowCursor; when false, neither the system cursor nor
    /// the software cursor is shown.
    /// </summary>
    private static bool cursorVisible = true;

    private static SoftwareCursor softwareCursor;

    private void OnEnable()
    {
        // Only the singleton subscribes, matching the guarded unsubscribe in OnDisable.
        if (Instance == this)
        {
            SettingsManager.onEnterSettings += OnEnterSettings;
            SettingsManager.onExitSettings += OnExitSettings;

            InputManager.onControlsChanged += OnControlsChanged;
        }
    }

    private void OnDisable()
    {
        if (Instance == this)
        {
            SettingsManager.onEnterSettings -= OnEnterSettings;
            SettingsManager.onExitSettings -= OnExitSettings;

            InputManager.onControlsChanged -= OnControlsChanged;
        }
    }

    private void OnEnterSettings()
    {
        UpdateCursorVisibility();
    }

    private void OnExitSettings()
    {
        UpdateCursorVisibility();
    }

    /// <summary>
    /// Reapplies the current type because GetTexture and GetHotspot depend on the control scheme.
    /// </summary>
    private void OnControlsChanged(PlayerInput input)
    {
        SetCursor(currentCursorType);
        UpdateCursorVisibility();
    }

    public override void Awake()
    {
        base.Awake();
        // Only the instance that remains the singleton builds the dictionary, since the dictionary
        // reads its looks through Instance.
        if (Instance == this)
        {
            BuildCursorDictionary();
            SetStandardCursor();
        }
    }

    private void Start()
    {
        UpdateCursorVisibility();
    }

    private static void BuildCursorDictionary()
    {
        // Returns once the dictionary is built, so a swapped Standard entry survives later calls.
        if (cursorDictionary != null) return;

        cursorDictionary = new Dictionary<CursorType, CursorWithHotspot>();

        cursorDictionary.Add(CursorType.Standard, Instance.cursor_Standard);
        cursorDictionary.Add(CursorType.ButtonHand, Instance.cursor_ButtonHand);
        cursorDictionary.Add(CursorType.PageTurnLeft, Instance.cursor_PageTurnLeft);
        cursorDictionary.Add(CursorType.PageTurnRight, Instance.cursor_PageTurnRight);
        cursorDictionary.Add(CursorType.GrabHand, Instance.cursor_GrabHand);
        cursorDictionary.Add(CursorType.GrabHandFull, Instance.cursor_GrabHandFull);
        cursorDictionary.Add(CursorType.Text, Instance.cursor_Text);
        cursorDictionary.Add(CursorType.NoEntry, Instance.cursor_NoEntry);
        cursorDictionary.Add(CursorType.PetCat, Instance.cursor_PetCat);
        cursorDictionary.Add(CursorType.CloseBookLeft, Instance.cursor_CloseBookLeft);
        cursorDictionary.Add(CursorType.CloseBookRight, Instance.cursor_CloseBookRight);

    }

    /// <summary>
    /// Registering reapplies the last look, or the standard one if none has been set yet, so the
    /// software cursor starts with the right texture. It then recomputes visibility.
    /// </summary>
    public static void SetSoftwareCursor(SoftwareCursor _softwareCursor)
    {
        softwareCursor = _softwareCursor;

        if(currentCursor != null)
        {
            SetCursor(currentCursor);
        }
        else
        {
            SetStandardCursor();
        }

        UpdateCursorVisibility();
    }

    public static void DeregisterSoftwareCursor()
    {
        softwareCursor = null;
        UpdateCursorVisibility();
    }

    public static void HideCursor()
    {
        cursorVisible = false;
        UpdateCursorVisibility();
    }

    public static void ShowCursor()
    {
        cursorVisible = true;
        UpdateCursorVisibility();
    }

    /// <summary>
    /// The system cursor shows only under the mouse scheme. The software cursor shows only under
    /// the gamepad scheme while the main-game canvas is active. Both also need cursorVisible to be
    /// true.
    /// </summary>
    private static void UpdateCursorVisibility()
    {
        Cursor.visible = GetCursorVisibility();

        if(softwareCursor != null)
        {
            if(GetSoftwareCursorVisibility())
            {
                softwareCursor.Show();
            }
            else
            {
                softwareCursor.Hide();
            }
        }
    }

    private static bool GetCursorVisibility()
    {
        if (!cursorVisible) return false;
        if (InputManager.currentControlScheme == ControlScheme.mouseScheme)
        {
            return true;
        }

        return false;
    }

    private static bool GetSoftwareCursorVisibility()
    {
        if (!cursorVisible) return false;

        if (InputManager.currentControlScheme == ControlScheme.gamepadScheme && softwareCursor != null && ActiveCanvasHandler.activeCanvas == CanvasType.MainGame)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A remembered hover cursor takes priority over Standard, so ending a grab over a hovered item
    /// shows that item's cursor.
    /// </summary>
    public static void SetStandardCursor()
    {
        if (mouseCursorActive)
        {
            SetCursor(currentMouseCursorType);
        }
        else
        {
            SetCursor(CursorType.Standard);
        }
    }

    /// <summary>
    /// Builds the dictionary before overriding the entry, then redraws the current type; the shown
    /// cursor changes only if that type is Standard.
    /// </summary>
    public static void UpdateStandardCursor(CursorWithHotspot cursor)
    {
        if (Instance == null) return;

        BuildCursorDictionary();
        cursorDictionary[CursorType.Standard] = cursor;
        SetCursor(currentCursorType);
    }

    public static void ResetStandardCursor()
    {
        if (Instance == null) return;

        // Expects the dictionary that Awake builds, and puts back the inspector's Standard look.
        cursorDictionary[CursorType.Standard] = Instance.cursor_Standard;
        SetCursor(currentCursorType);
    }

    /// <summary>
    /// These setters apply the inspector field directly, bypassing the dictionary, and record the
    /// type afterwards.
    /// </summary>
    public static void SetButtonCursor()
    {
        SetCursor(Instance.cursor_ButtonHand);
        currentCursorType = CursorType.ButtonHand;
    }

    public static void SetPageTurnLeftCursor()
    {
        SetCursor(Instance.cursor_PageTurnLeft);
        currentCursorType = CursorType.PageTurnLeft;
    }

    public static void SetPageTurnRightCursor()
    {
        SetCursor(Instance.cursor_PageTurnRight);
        currentCursorType = CursorType.PageTurnRight;
    }

    public static void SetCursor(CursorType cursorType)
    {
        BuildCursorDictionary();

        // Only the eleven types added in BuildCursorDictionary are mapped; the dictionary indexer
        // throws KeyNotFoundException for any other type.
        SetCursor(cursorDictionary[cursorType]);
        currentCursorType = cursorType;
    }

    /// <summary>
    /// During a grab the hover type is only recorded; StopGrabbing later shows it through
    /// SetStandardCursor.
    /// </summary>
    public static void SetMouseOverCursor(CursorType cursorType)
    {
        if(!grabbing)
        {
            SetCursor(cursorType);
        }
        mouseCursorActive = true;
        currentMouseCursorType = cursorType;
    }

    public static void ExitMouseOverCursor()
    {
        mouseCursorActive = false;

        if(!grabbing)
        {
            SetStandardCursor();
        }
    }

    private static void SetCursor(CursorWithHotspot cursor)
    {
        currentCursor = cursor;
        // ForceSoftware makes Unity draw the cursor in software instead of using the hardware
        // cursor.
        Cursor.SetCursor(cursor.GetTexture(), cursor.GetHotspot(), CursorMode.ForceSoftware);

        if(softwareCursor != null)
        {
            softwareCursor.UpdateCursorTexture(cursor.GetTexture(), cursor.GetHotspot());
        }
    }

    /// <summary>
    /// Subscribes to the click-release action so the grab ends on release. StopGrabbing
    /// unsubscribes, so later releases no longer end anything.
    /// </summary>
    public static void Grab()
    {
        SetCursor(CursorType.GrabHandFull);
        grabbing = true;

        InputManager.controls.Gameplay.ClickReleased.performed += OnReleasedMouse;
    }

    static private void OnReleasedMouse(InputAction.CallbackContext context)
    {
        StopGrabbing();
    }

    public static void StopGrabbing()
    {
        InputManager.controls.Gameplay.ClickReleased.performed -= OnReleasedMouse;

        grabbing = false;
        SetStandardCursor();
    }
}

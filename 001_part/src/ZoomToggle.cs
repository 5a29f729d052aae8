/*
 * Shows or hides a zoom object from the "HoldForZoom" input action and, in one setting, the mouse
 * wheel, while setting the camera's orthographic size every frame from the current mode. A saved
 * preference picks the behaviour: 0 shows the zoom while the action is held, and 1 flips it on
 * each press. SetZoom keeps the optional second magnifying glass in the opposite state.
 */
using NormeRio.Common;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;

public class ZoomToggle : MonoBehaviour
{
    public Camera cam;
    public GameObject zoomObj;
    public GameObject otherMagnifyingGlass;
    public PlayerInput playerInput;
    private InputAction toggleZoomAction;

    private void Awake()
    {
        zoomObj.SetActive(false);
    }

    private void OnEnable()
    {
        // The action is looked up once and cached, so OnDisable detaches the handlers from the
        // same object.
        if (toggleZoomAction == null)
            toggleZoomAction = playerInput.actions["HoldForZoom"];

        toggleZoomAction.started += OnZoomed;
        toggleZoomAction.canceled += OnZoomed;
    }

    private void OnDisable()
    {
        toggleZoomAction.started -= OnZoomed;
        toggleZoomAction.canceled -= OnZoomed;
    }


    public void OnZoomed(InputAction.CallbackContext context)
    {
        int zoomSetting = GetZoomSettingValue();

        // A Shift press is ignored while a TMP input field has focus, so typing capitals does not
        // zoom.
        if (context.action.activeControl.displayName == "Shift")
        {
            GameObject currentSelectedGameObj = EventSystem.current.currentSelectedGameObject;
            if (currentSelectedGameObj != null && currentSelectedGameObj.GetComponent<TMP_InputField>() != null)
                return;
        }

        if (zoomSetting == 0)
        {
            if (context.started)
            {
                SetZoom(true);
            }
            else if (context.canceled)
            {
                SetZoom(false);
            }
        }
        else if (zoomSetting == 1 && context.started)
        {
            // Toggle mode reacts to the press only; stored values other than 0 and 1 leave the
            // zoom unchanged.
            SetZoom(!zoomObj.activeInHierarchy);
        }
    }

    private int GetZoomSettingValue()
    {
        return PlayerPrefs.GetInt(PlayerPrefSetting.ZoomSetting.ToString(), 0);
    }

    private void Update()
    {
        if (ModeTracker.currentMode == Mode.Explore)
        {
            cam.orthographicSize = 1.65f;
        }
        else
        {
            cam.orthographicSize = 2.0f;
        }

        int zoomSetting = GetZoomSettingValue();

        // In toggle mode, scrolling up shows the zoom and scrolling down hides it.
        if (zoomSetting == 1 && Mouse.current != null)
        {
            if (Mouse.current.scroll.ReadValue().y > 0f)
            {
                SetZoom(true);
            }
            else if (Mouse.current.scroll.ReadValue().y < 0f)
            {
                SetZoom(false);
            }
        }
    }
    
    private void SetZoom(bool isOn)
    {
        zoomObj.SetActive(isOn);

        if (otherMagnifyingGlass != null)
        {
            otherMagnifyingGlass.SetActive(!isOn);
        }
    }
}

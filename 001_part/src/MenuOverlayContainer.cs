/*
 * A menu overlay that hosts one module and closes on the gamepad cancel action or an Exit call. On
 * enable it records the previous active menu and canvas, then registers itself as the active menu.
 * LoadModule instantiates the module, hands it this overlay and applies its default selection,
 * title and top bar width. Exit restores the recorded menu and canvas, raises onExit and destroys
 * the overlay after its out animation.
 */
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.InputSystem;
using TMPro;

public class MenuOverlayContainer : MonoBehaviour
{
    public delegate void OnExitEvent();

    public event OnExitEvent onExit;

    public CanvasGroupManager canvasGroupManager;
    [SerializeField] private AnimationGroup entryAnims;
    [SerializeField] private RectTransform container;//Where we will load the starting module
    [SerializeField] private TextMeshProUGUI text_Title;
    [SerializeField] private GameObject exitButton;
    [SerializeField] private RectTransform topBar;

    private MenuModule currentModule;
    private MenuOverlayContainer prevMenu;
    private CanvasType prevActiveCanvas;
    private bool started;
    private bool exiting;

    private void OnEnable()
    {
        // The previous menu is read before this overlay registers itself; in the other order it
        // would record itself as its own predecessor.
        prevMenu = ActiveCanvasHandler.activeMenu;
        ActiveCanvasHandler.SetActiveMenu(this);
        prevActiveCanvas = ActiveCanvasHandler.activeCanvas;

        InputManager.controls.UI.GamepadCancel.performed += OnCancel;
    }

    private void OnDisable()
    {
        InputManager.controls.UI.GamepadCancel.performed -= OnCancel;
    }

    private void Start()
    {
        started = true;
        entryAnims.AnimateIn();
    }

    public void SetCanvasType(CanvasType canvasType)
    {
        canvasGroupManager.SetCanvasType(canvasType);
    }

    public MenuModule LoadModule(MenuModule prefab_MenuModule, LocalizedString title, float topBarWidth = 1800f)
    {
        Debug.Log("Load menu module: " + prefab_MenuModule.name);
        currentModule = Instantiate(prefab_MenuModule, container);
        currentModule.Init(this);
        exitButton.SetActive(currentModule.showExitButton);

        // The module's default object is copied only if the module has a CanvasGroupManager in its
        // hierarchy. Either way, the active canvas becomes this overlay's canvas type.
        CanvasGroupManager module = currentModule.GetComponentInChildren<CanvasGroupManager>();
        if(module != null)
        {
            canvasGroupManager.SetDefaultObject(module.GetDefaultObject());
        }
        ActiveCanvasHandler.SetActiveCanvas(canvasGroupManager.GetCanvasType());

        text_Title.text = title.GetLocalizedString();
        topBar.sizeDelta = new Vector2(topBarWidth, topBar.sizeDelta.y);

        return currentModule;
    }

    void OnCancel(InputAction.CallbackContext context)
    {
        // Cancel presses are ignored while this overlay's canvas group is not active.
        if(!canvasGroupManager.isActive)
        {
            return;
        }

        if(context.performed)
        {
            Exit();
        }
    }

    public void Exit()
    {
        // The started and exiting flags make Exit do nothing before Start has run and on any call
        // after the first, so the animations and onExit run at most once.
        if(!started)
        {
            return;
        }

        if(exiting)
        {
            return;
        }

        exiting = true;

        if(currentModule != null)
        {
            currentModule.Exit();
        }

        entryAnims.AnimateOut(OnAnimatedOut, false);
        canvasGroupManager.DisablePermanently();
        
        ActiveCanvasHandler.SetActiveCanvas(prevActiveCanvas);
        // Control goes back to the previous menu only if it still exists and is active and
        // enabled.
        if(prevMenu != null && prevMenu.isActiveAndEnabled)
        {
            prevMenu.canvasGroupManager.Enable();
            ActiveCanvasHandler.SetActiveMenu(prevMenu);
        }
        
        onExit?.Invoke();
    }

    private void OnAnimatedOut()
    {
        Destroy(gameObject);
    }
}

/*
 * Shows one desk item enlarged in the centre of this panel and sends it back on Back, right click
 * or the Cancel action. AddItem records the item's world position and scale, reparents it here,
 * tweens it to local zero at scale 1.6, and turns on the ContentsPage layer of the main camera.
 * RemoveItem tweens the item back to the recorded values. When that tween ends, ReturnItem hands
 * control to the item and hides the layer if nothing else is being inspected. While enabled, the
 * 3D camera draws at depth 10; its earlier depth is restored on disable.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.UI;

public class ItemInspect : MonoBehaviour
{
    public Camera camera_3D;
    public MapOnDesk mapOnDesk;
    public EntryAnimBase anim;
    public SwitchableEntryAnim backButtonAnim;
    public SwitchableButton btn_Back;

    DeskItem currentItem;

    /// <summary>
    /// Hold only the place of the item being inspected now; adding another item overwrites them.
    /// </summary>
    Vector3 itemPrevPos;
    Vector3 itemPrevScale;

    public PlayerInput playerInput;

    InputAction cancelAction;

    GamepadMouse controls;

    float originalDepth;

    private void OnEnable()
    {
        btn_Back.button.onClick.AddListener(OnClickBack);

        if (cancelAction == null)
        {
            cancelAction = playerInput.actions["Cancel"];
        }

        cancelAction.performed += OnCancel;

        // Saved on every enable so OnDisable can restore it after the panel raises the depth.
        originalDepth = camera_3D.depth;

        camera_3D.depth = 10;
    }

    private void OnDisable()
    {
        cancelAction.performed -= OnCancel;
        btn_Back.button.onClick.RemoveListener(OnClickBack);

        camera_3D.depth = originalDepth;
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        if ((Mouse.current != null && Mouse.current.rightButton.wasPressedThisFrame))
        {
            OnClickBack();
        }
    }

    private void OnCancel(InputAction.CallbackContext obj)
    {
        OnClickBack();
    }

    void OnClickBack()
    {
        // Back does nothing while the settings are open.
        if (GlobalReferences.settingsAreEnabled)
        {
            return;
        }
        if (currentItem != null)
        {
            RemoveItem(currentItem);
            currentItem = null;
        }

        backButtonAnim.anim.AnimateOut(null);
        // The panel deactivates only after its out animation finishes.
        anim.AnimateOut(OnAnimatedOut);
    }

    void OnAnimatedOut()
    {
        gameObject.SetActive(false);

    }


    public void AddItem(DeskItem item)
    {
        // remove prev if there is one
        if (currentItem != null)
        {
            RemoveItem(currentItem);
        }

        // Saved after the earlier item's return tween has read its own place.
        itemPrevPos = item.transform.position;
        itemPrevScale = item.transform.localScale;

        currentItem = item;
        // Stops any running tween on the new item, such as an earlier return, so it cannot fight
        // the move below.
        LeanTween.cancel(item.gameObject);

        item.RemoveFromTray();
        item.RemoveFromStorage();

        // show
        gameObject.SetActive(true);
        // set parent to this
        item.transform.SetParent(transform);
        // tween in to middle
        float time = 0.5f;
        // SetParent keeps the world position, so the item tweens from where it sat on the desk to
        // this panel's centre.
        LeanTween.moveLocal(item.gameObject, Vector3.zero, time).setEase(LeanTweenType.easeOutCubic);
        // scale up
        float scale = 1.6f;
        var s = new Vector3(scale, scale, scale);
        LeanTween.scale(item.gameObject, s, time).setEase(LeanTweenType.easeOutCubic);

        btn_Back.gameObject.transform.SetAsLastSibling();

        ShowContents();
    }

    void ShowContents()
    {
        
        // Sets the ContentsPage layer bit in the main camera's culling mask; HideContents clears
        // the same bit.
        Camera.main.cullingMask |= 1 << LayerMask.NameToLayer("ContentsPage");
    }

    void HideContents()
    {
        Camera.main.cullingMask &= ~(1 << LayerMask.NameToLayer("ContentsPage"));
    }

    public void RemoveItem(DeskItem item)
    {
        LeanTween.cancel(item.gameObject);

        // scale down and tween back

        float time = 0.5f;

        // The target scale and position are read now, before a later AddItem can overwrite the
        // fields.
        var s = itemPrevScale;
        LeanTween.scale(item.gameObject, s, time).setEase(LeanTweenType.easeOutCubic);

        // Moves in world space, matching how itemPrevPos was recorded.
        LeanTween.move(item.gameObject, itemPrevPos, time).setEase(LeanTweenType.easeOutCubic).setOnComplete(() =>
        {
            ReturnItem(item);
        });
    }

    void ReturnItem(DeskItem item)
    {
        item.ReturnFromInspect();
        // Runs only when the return tween ends, so the contents stay visible while the item
        // animates back, and stay shown if another item is inspected by then.
        if (currentItem == null)
        {
            HideContents();
        }
    }
}

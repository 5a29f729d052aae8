/*
 * Shows a newly added page. It grows from nothing while sliding into its slot in a centred row,
 * then shows a tooltip and waits for a click. Clicking shrinks it toward the book's position, then
 * removes any background blur, raises onExited and destroys it. readyToClose only becomes true
 * when the grow animation ends, so Close does nothing before that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem;

public class NewPage : MonoBehaviour
{
    public Image image_Page;
    bool readyToClose = false;
    Transform plantBook;
    public EntryAnimBase tooltipTextAnim;
    public EntryAnimBase tooltipSwitchAnim;

    int i;

    public event System.Action onExited;
    BackgroundBlurSetter backgroundBlur;


    PlayerInput playerInput;
    InputAction clickAction;

    void OnEnable()
    {
        if(!playerInput) playerInput = FindObjectOfType<PlayerInput>();
        // The PlayerInput is searched for in the scene and the action is looked up only on the
        // first enable.
        clickAction ??= playerInput.actions["Click"];

        clickAction.performed += OnClickAction;
    }

    void OnDisable()
    {
        clickAction.performed -= OnClickAction;
    }

    public void Init(int totalPagesBeingAdded, int _i, Sprite page, Transform _plantBook)
    {
        this.i = _i;
        plantBook = _plantBook;
        image_Page.sprite = page;

        float totalWidth = 900;

        // Pages share 900 units. With one page this divides by zero and gives infinity, which the
        // next line caps.
        float spacePerItem = totalWidth / (totalPagesBeingAdded - 1);

        // Mathf.Clamp(value 600, min 0, max spacePerItem) yields the smaller of 600 and
        // spacePerItem.
        float effectiveSpacePerItem = Mathf.Clamp(600, 0, spacePerItem);

        // Half the unused width centres the row. For example, 3 pages get spacing 450 and x =
        // −450, 0, 450, while 2 pages get spacing 600, spare 150, and x = −300, 300.
        float spareSpace = (totalWidth - effectiveSpacePerItem * (totalPagesBeingAdded - 1)) * 0.5f;


        Vector3 pos = new Vector3(-totalWidth / 2 + spareSpace + effectiveSpacePerItem * i, 0, 0);
        // The page starts from world point (0, −5, 0) and then moves in local space to its slot.
        transform.position = new Vector3(0, -5, 0);

        transform.localScale = Vector3.zero;

        tooltipTextAnim.gameObject.SetActive(false);

        float animTime = 1;
        float animFallback = 0.3f;
        // Each page waits i seconds, so several pages arrive one after another.
        float delay = i;

        // The move runs 0.3 s longer than the scale, so the page is already full size as it
        // settles.
        LeanTween.moveLocal(gameObject, pos, animTime + animFallback).setDelay(delay).setEase(LeanTweenType.easeOutCubic);
        // The tooltip shows and closing is allowed only once the page is full size.
        LeanTween.scale(gameObject, Vector3.one, animTime).setDelay(delay).setEase(LeanTweenType.easeOutCubic)
            .setOnComplete( () => { tooltipTextAnim.gameObject.SetActive(true); tooltipTextAnim.AnimateIn(); readyToClose = true; } );
        
        LeanTween.delayedCall(delay, PlaySFX);
    }

    /// <summary>
    /// Shows the first of the item book pages over a blurred background; closing sends it to the
    /// item book.
    /// </summary>
    public void Init(BackgroundBlurSetter _backgroundBlur, ItemData[] itemsData, Item itemBook)
    {
        // Only this overload sets backgroundBlur, so only it blurs here and unblurs on close.
        backgroundBlur = _backgroundBlur;
        backgroundBlur.Blur();
        // Shows just the first item's sketch as a single page at index 0, with no delay; itemsData
        // must hold at least one entry.
        Init(1, 0, itemsData[0].sketch, itemBook.transform);
    }

    void PlaySFX()
    {
        SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.GetPageTurn(), 1, Random.Range(0.8f, 1.2f));
    }

    void OnClickAction(InputAction.CallbackContext obj)
    {
        Close();
    }

    void Update()
    {
        // A click may reach Close both here and through the Click action; readyToClose makes every
        // call after the first do nothing.
        if(Mouse.current != null && Mouse.current.leftButton.wasPressedThisFrame)
        {
            Close();
        }
    }

    void Close()
    {
        if(readyToClose)
        {
            tooltipTextAnim.AnimateOut();
            readyToClose = false;
            float animTime = 1;
            // Closing is staggered by 0.3 s per index.
            float delay = i * 0.3f;
            LeanTween.scale(gameObject, Vector3.zero, animTime).setEase(LeanTweenType.easeInCubic).setDelay(delay);

            LeanTween.moveX(gameObject, plantBook.position.x, animTime).setEase(LeanTweenType.easeInCubic).setDelay(delay);
            // X uses ease-in and Y ease-in-out, so the page curves toward the book; the end of the
            // Y tween finishes the page.
            LeanTween.moveY(gameObject, plantBook.position.y, animTime).setEase(LeanTweenType.easeInOutCubic).setDelay(delay).setOnComplete( () =>
            {
                if (backgroundBlur != null) backgroundBlur.Unblur();
                onExited?.Invoke();
                Destroy(gameObject);
            });
            SoundManager.Instance.PlaySingleWithPitch(SoundManager.Instance.sfx.GetPageTurn(), 1, Random.Range(0.8f, 1.2f));
        }
    }
}

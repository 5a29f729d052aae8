/*
 * Drives page navigation for a book. Shoulder input, buttons and jumps all end in GoToPage or
 * GoToPageInstant, which move currentLeftPageNumber, have the Book rebuild its pages and save the
 * page. Animated turns capture the old spread and the new spread into two pairs of render
 * textures, put them on the three animated page meshes, and play the turn clip forwards or
 * backwards. currentCachedPageIndex and cacheStale let the next turn reuse the spread captured
 * last time instead of rendering it again. Init must run before input or book events arrive,
 * because the handlers use the book and inspector it sets.
 */
using Animancer;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class BookPageTurner : MonoBehaviour
{
    //This is the code that turns the pages.

    public BookOpenClose bookOpenClose;

    [SerializeField] private GameObject pages;
    [SerializeField] private GameObject pageButton_Left;
    [SerializeField] private GameObject pageButton_Left_Close;
    [SerializeField] private GameObject pageButton_Right;
    [SerializeField] private GameObject pageButton_Right_Close;
    [SerializeField] private AnimancerComponent pageTurnAnim;
    [SerializeField] private AnimationClip clip_pageTurn;
    [SerializeField] private MeshRenderer page1;
    [SerializeField] private SkinnedMeshRenderer page2;
    [SerializeField] private MeshRenderer page4;

    /// <summary>
    /// Four textures in two pairs, 0/1 and 2/3, with each pair holding the left and right page
    /// images of one spread.
    /// </summary>
    private List<RenderTexture> renderTexturePool;

    private Book book;
    /// <summary>
    /// Turning moves this by two, so from 1 it goes 1, 3, 5.
    /// </summary>
    public int currentLeftPageNumber { get; private set; }
    /// <summary>
    /// Which pair, 0 or 2, holds the spread rendered most recently; it is -1 until the first
    /// render, which then writes pair 0/1.
    /// </summary>
    private int currentCachedPageIndex = -1;
    /// <summary>
    /// True for the whole turn animation; GoToPage drops any request while it is set.
    /// </summary>
    private bool isAnimating;
    /// <summary>
    /// Set when the shown spread changes without a turn, so the cached pair no longer matches it.
    /// </summary>
    private bool cacheStale;

    private ItemInspector itemInspector;

    private void OnEnable()
    {
        ItemPageGiver.onItemPageAdded += OnBookPageAdded;
        ItemPageGiver.onItemPageUpdated += OnBookPageUpdated;

        InputManager.controls.Gameplay.LeftShoulder.performed += OnLeftShoulder;
        InputManager.controls.Gameplay.RightShoulder.performed += OnRightShoulder;
    }

    private void OnDisable()
    {
        ItemPageGiver.onItemPageAdded -= OnBookPageAdded;
        ItemPageGiver.onItemPageUpdated -= OnBookPageUpdated;

        InputManager.controls.Gameplay.LeftShoulder.performed -= OnLeftShoulder;
        InputManager.controls.Gameplay.RightShoulder.performed -= OnRightShoulder;
    }

    /// <summary>
    /// Creates the texture pool, shows spread 1, hides the animated pages and finds the
    /// ItemInspector whose state gates shoulder input.
    /// </summary>
    public void Init(Book book)
    {
        this.book = book;

        renderTexturePool = new List<RenderTexture>();
        for (int i = 0; i < 4; i++)
        {
            RenderTexture rt = new(970, 1200, 0, RenderTextureFormat.Default)
            {
                useMipMap = true
            };
            renderTexturePool.Add(rt);
        }

        currentLeftPageNumber = 1;
        book.UpdatePages(currentLeftPageNumber);
        pageTurnAnim.gameObject.SetActive(false);

        itemInspector = GetComponentInParent<ItemInspector>();

        UpdatePageButtons();
    }

    /// <summary>
    /// Shoulder input acts only while the book is being inspected. On a closed book it opens the
    /// book instead of turning.
    /// </summary>
    private void OnLeftShoulder(InputAction.CallbackContext context)
    {
        if (itemInspector.beingInspected)
        {
            if (bookOpenClose.isOpen)
                TurnLeft();
            else
                bookOpenClose.Open();
        }
    }

    private void OnRightShoulder(InputAction.CallbackContext context)
    {
        if (itemInspector.beingInspected)
        {
            if (bookOpenClose.isOpen)
                TurnRight();
            else
                bookOpenClose.Open();
        }
    }

    /// <summary>
    /// The cache is marked stale even while the book is closed. The book's reported page is taken
    /// only within 0 to 1000, so -1 keeps the current number.
    /// </summary>
    public void OnBookPageAdded(int newPageIndex)
    {
        cacheStale = true;
        if (bookOpenClose.isOpen == false)
            return;

        int newPageIndexCurrent = book.GetCurrentPageIndex();
        if (newPageIndexCurrent >= 0 && newPageIndexCurrent <= 1000)
            currentLeftPageNumber = newPageIndexCurrent;

        book.UpdatePages(currentLeftPageNumber);
        UpdatePageButtons();
    }

    private void OnBookPageUpdated()
    {
        cacheStale = true;
        book.UpdatePages(currentLeftPageNumber);
        UpdatePageButtons();
    }

    public void TurnLeft()
    {
        // On the first spread a left turn closes the book instead.
        if (currentLeftPageNumber == 1)
        {
            bookOpenClose.Close(null, false, false);
            return;
        }

        TurnPage(-1);
    }

    public void TurnRight()
    {
        // Example: with 6 total pages the last spread starts at 5, and 5 >= 6 - 1, so turning
        // right closes the book.
        if (currentLeftPageNumber >= book.GetTotalPages() - 1)
        {
            bookOpenClose.Close(null, false, false);
            return;
        }

        TurnPage(1);
    }

    private void TurnPage(int direction)
    {
        // Each turn moves by one spread of two pages; GoToPage takes the animation direction from
        // the sign.
        GoToPage(currentLeftPageNumber + direction * 2);
    }

    /// <summary>
    /// Jumps without animation and saves the page. The next turn then re-renders the old spread
    /// instead of reusing the cache.
    /// </summary>
    public void GoToPageInstant(int pageNumber)
    {
        currentLeftPageNumber = pageNumber;
        cacheStale = true;
        book.UpdatePages(currentLeftPageNumber);
        PlayerData.currentSave.SetCurrentPage(book.bookID, pageNumber);
        UpdatePageButtons();
    }

    public void GoToPage(int pageNumber)
    {
        if (isAnimating)
            return;

        if (currentLeftPageNumber == pageNumber)
            return;

        int direction = 1;
        if (currentLeftPageNumber > pageNumber)
            direction = -1;

        // The number changes before the animation, so AnimatePageTurn can capture the old spread
        // first and then render the target.
        currentLeftPageNumber = pageNumber;
        AnimatePageTurn(direction);
        PlayerData.currentSave.SetCurrentPage(book.bookID, pageNumber);
    }

    public void GoToIndexPage()
    {
        GoToPage(book.GetFirstIndexPageNumber());
    }

    /// <summary>
    /// Order matters. The old spread is captured while the book still shows it, onto the side the
    /// turning page leaves. The book then rebuilds, and the new spread is rendered into the other
    /// pair. Example: a first turn from 1 to 3 renders spread 1 into pair 0/1 and spread 3 into
    /// 2/3. A later turn to 5 reuses 2/3 and renders spread 5 into 0/1.
    /// </summary>
    private void AnimatePageTurn(int direction)
    {
        isAnimating = true;
        pageTurnAnim.gameObject.SetActive(true);

        //Pre-prep the textures we'll be cross-fading to
        if (direction > 0)
            SetLeftSideTextures(true);
        else
            SetRightSideTextures(true);
        // Cleared because the fresh render below makes the cached pair match again.
        cacheStale = false;

        //Render the current page, as we'll want this to be there when cross-fade turns off
        book.UpdatePages(currentLeftPageNumber);

        //Now we can start setting stuff off
        if (direction > 0)
            SetRightSideTextures(false);
        else
            SetLeftSideTextures(false);

        DoAnim(direction);
    }

    /// <summary>
    /// Puts a spread on page1 and the front of page2. With a valid cache it reuses the pair that
    /// currentCachedPageIndex names. Otherwise it renders into the other pair and points the index
    /// there, so the pairs alternate.
    /// </summary>
    private void SetLeftSideTextures(bool useCache)
    {
        //if we already have a texture pre-rendered and ready to go, quicker to just use that
        if (useCache && currentCachedPageIndex >= 0 && !cacheStale)
        {
            if (currentCachedPageIndex == 0)
            {
                page1.material.SetTexture("_BaseMap", renderTexturePool[0]);
                page2.material.SetTexture("_Texture_Front", renderTexturePool[1]);
            }
            else
            {
                page1.material.SetTexture("_BaseMap", renderTexturePool[2]);
                page2.material.SetTexture("_Texture_Front", renderTexturePool[3]);
            }
        }
        else
        {
            if (currentCachedPageIndex == 0)
            {
                page1.material.SetTexture("_BaseMap", book.GetPageTexture(renderTexturePool[2], book.pageLeft));
                page2.material.SetTexture("_Texture_Front", book.GetPageTexture(renderTexturePool[3], book.pageRight));
                currentCachedPageIndex = 2;
            }
            else
            {
                page1.material.SetTexture("_BaseMap", book.GetPageTexture(renderTexturePool[0], book.pageLeft));
                page2.material.SetTexture("_Texture_Front", book.GetPageTexture(renderTexturePool[1], book.pageRight));
                currentCachedPageIndex = 0;
            }
        }
    }

    /// <summary>
    /// Same pair logic as SetLeftSideTextures, applied to the back of page2 and to page4.
    /// </summary>
    private void SetRightSideTextures(bool useCache)
    {
        //if we already have a texture pre-rendered and ready to go, quicker to just use that
        if (useCache && currentCachedPageIndex >= 0 && !cacheStale)
        {
            if (currentCachedPageIndex == 0)
            {
                page2.material.SetTexture("_Texture_Back", renderTexturePool[0]);
                page4.material.SetTexture("_BaseMap", renderTexturePool[1]);
            }
            else
            {
                page2.material.SetTexture("_Texture_Back", renderTexturePool[2]);
                page4.material.SetTexture("_BaseMap", renderTexturePool[3]);
            }
        }
        else
        {
            if (currentCachedPageIndex == 0)
            {
                page2.material.SetTexture("_Texture_Back", book.GetPageTexture(renderTexturePool[2], book.pageLeft));
                page4.material.SetTexture("_BaseMap", book.GetPageTexture(renderTexturePool[3], book.pageRight));
                currentCachedPageIndex = 2;
            }
            else
            {
                page2.material.SetTexture("_Texture_Back", book.GetPageTexture(renderTexturePool[0], book.pageLeft));
                page4.material.SetTexture("_BaseMap", book.GetPageTexture(renderTexturePool[1], book.pageRight));
                currentCachedPageIndex = 0;
            }
        }
    }

    private void DoAnim(int direction)
    {
        pageTurnAnim.gameObject.SetActive(true);
        var state = pageTurnAnim.Play(clip_pageTurn);

        // A backward turn plays the same clip in reverse from its end. Both directions run at
        // twice normal speed.
        if (direction < 0)
            state.NormalizedTime = 1;
        else
            state.NormalizedTime = 0;

        state.Speed = direction * 2;

        // Clears isAnimating when the clip ends, which lets GoToPage accept turns again.
        state.Events.OnEnd = OnPageTurnAnimComplete;

        SoundManager.PlayRandomWithPitch(SoundManager.Instance.sfx.pageTurns,1, Random.Range(0.8f, 1.2f));

        UpdatePageButtons();
    }

    private void OnPageTurnAnimComplete()
    {
        isAnimating = false;
        pages.SetActive(true);
        pageTurnAnim.gameObject.SetActive(false);
    }

    private void UpdatePageButtons()
    {
        // Each edge button swaps for a close button at the book's ends, using the same checks as
        // TurnLeft and TurnRight.
        if (currentLeftPageNumber == 1)
        {
            pageButton_Left.SetActive(false);
            pageButton_Left_Close.SetActive(true);
        }
        else
        {
            pageButton_Left.SetActive(true);
            pageButton_Left_Close.SetActive(false);
        }

        if (currentLeftPageNumber >= book.GetTotalPages() - 1)
        {
            pageButton_Right.SetActive(false);
            pageButton_Right_Close.SetActive(true);
        }
        else
        {
            pageButton_Right.SetActive(true);
            pageButton_Right_Close.SetActive(false);
        }
    }
}

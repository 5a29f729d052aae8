/*
 * Button that animates the book to its first index page.
 */
using UnityEngine;

public class IndexButton : ButtonClickHandler
{
    [SerializeField] private BookPageTurner bookPageTurner;

    protected override void OnClick()
    {
        bookPageTurner.GoToIndexPage();
    }
}

/*
 * Button that closes the linked book when clicked.
 */
using UnityEngine;

public class CloseBookButton : ButtonClickHandler
{
    [SerializeField] private BookOpenClose bookOpenClose;

    protected override void OnClick()
    {
        bookOpenClose.Close(null, false, false);
    }
}

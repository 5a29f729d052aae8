/// <summary>
/// Opens and closes a book model, playing the book sounds only on a real change of state.
/// </summary>
public class BookOpenClose : OpenCloseAnimator
{
    public override void Open()
    {
        if (!canOpen)
            return;

        if (!isOpen)
        {
            base.Open();
            SoundManager.PlaySingle(SoundManager.Instance.sfx.bookOpen, 1f, false);
        }
    }

    public override void Close(System.Action onComplete = null, bool ignorePreCloseAnims = false, bool ignoreCloseAnims = false)
    {
        if (isOpen)
            SoundManager.PlaySingle(SoundManager.Instance.sfx.bookClose, 1f, false);

        base.Close(onComplete, ignorePreCloseAnims, ignoreCloseAnims);
    }
}

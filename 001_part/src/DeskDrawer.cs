using UnityEngine;

/// <summary>
/// A sliding desk drawer of the older shop; the secret drawer is opened by the button code.
/// </summary>
public class DeskDrawer : MonoBehaviour
{
    [SerializeField] private float openLocalY;
    [SerializeField] private float closedLocalY;
    [SerializeField] private float moveTime = 0.5f;

    public bool isOpen { get; private set; }

    private void Start()
    {
        Vector3 pos = transform.localPosition;
        pos.y = closedLocalY;
        transform.localPosition = pos;
    }

    public void SetOpen(bool open)
    {
        if (isOpen == open)
            return;

        isOpen = open;
        if (open)
            PlayerData.instance.drawerHasBeenOpened = true;

        LeanTween.cancel(gameObject);
        LeanTween.moveLocalY(gameObject, open ? openLocalY : closedLocalY, moveTime).setEase(LeanTweenType.easeOutCubic);
        SoundManager.Instance.PlaySingle(open ? SoundManager.Instance.sfx.drawerOpen : SoundManager.Instance.sfx.drawerClose);
    }
}

using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A pickup on the desk. It removes itself when clicked, and at Start if the item is already owned or
/// used up, so a restored save never shows it twice.
/// </summary>
public class ItemGetButton : MonoBehaviour
{
    public ItemData item;
    public Desk desk;

    Button btn;
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerData.instance.ItemIsOwned(item) || PlayerData.instance.ItemHasBeenUsed(item))
        {
            OnItemOwned();
        }
    }

    private void OnEnable()
    {
        if (btn == null)
        {
            btn = GetComponent<Button>();
        }
        btn.onClick.AddListener(OnClick);
    }
    private void OnDisable()
    {
        btn.onClick.RemoveListener(OnClick);
    }

    void OnClick()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.getScrap);
        // The item goes to the desk before this button is destroyed.
        desk.AddItem(item);
        OnItemOwned();
    }

    void OnItemOwned()
    {
        Destroy(gameObject);
    }
}

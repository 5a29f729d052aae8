/*
 * A button that opens and closes an overflow storage panel with an animation and drawer sounds.
 * Its icon shows empty or full by whether any storage area's letter tray holds something. Added
 * items are spread over the storage areas in turn.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverflowStorageToggle : MonoBehaviour
{
    public Sprite img_Empty, img_Full;
    public Image img;
    public StorageArea[] storageAreas;
    public GameObject overflowObj;
    public EntryAnimBase anim;

    Button button;
    public Button closeButton;
    int lastAddedTo;

    bool isOpen;

    void Awake()
    {
        // The panel starts hidden; Awake runs before OnEnable, so button is set before listeners
        // are added.
        overflowObj.SetActive(false);
        button = GetComponent<Button>();
    }

    void OnEnable()
    {
        button.onClick.AddListener(OnClick);
        closeButton.onClick.AddListener(OnClickClose);
    }

    void OnDisable()
    {
        button.onClick.RemoveListener(OnClick);
        closeButton.onClick.RemoveListener(OnClickClose);
    }

    void OnClickClose()
    {
        // Always sets closed, so the close animation and sound play even if the panel was already
        // shut.
        isOpen = false;
        UpdateDisplay();
    }

    void OnClick()
    {
        isOpen = !isOpen;
        UpdateDisplay();
    }

    void UpdateDisplay()
    {
        if(isOpen)
        {
            overflowObj.SetActive(true);
            anim.AnimateIn();
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.drawerOpen, 1);
        } else
        {
            // The panel is deactivated only after the out animation finishes, so the animation
            // stays visible.
            anim.AnimateOut(() =>
            {
                overflowObj.SetActive(false);
            });
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.drawerClose, 1);
        }        
    }

      void Update()
      {
        // Checked every frame, so the icon follows trays emptied elsewhere.
        if(IsEmpty())
        {
            img.sprite = img_Empty;
        } else
        {
            img.sprite = img_Full;
        }
      }

      bool IsEmpty()
      {
        for(int i = 0; i < storageAreas.Length; i++)
        {
            if(!storageAreas[i].tray_Letters.IsEmpty())
            {
                return false;
            }
        }
        return true;
      }

      public bool CanAdd(DeskItem item)
      {
        // Answers from the first storage area alone.
        return storageAreas[0].CanAdd(item);
      }

      public void AddItem(DeskItem item)
      {
        // The icon switches to full at once instead of waiting for Update.
        img.sprite = img_Full;

        // Round robin: with 3 areas, successive items go to 0, 1, 2, 0, and so on.
        storageAreas[lastAddedTo].AddDeskItem(item, true);
        lastAddedTo++;

        if(lastAddedTo >= storageAreas.Length)
        {
            lastAddedTo = 0;
        }
      }
}

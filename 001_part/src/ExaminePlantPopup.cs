using UnityEngine;

/// <summary>
/// The older close-up popup of a plant; closing animates it out and hides it.
/// </summary>
public class ExaminePlantPopup : MonoBehaviour
{
    [SerializeField] private EntryAnimBase anim;

    public void Close()
    {
        if (!gameObject.activeSelf)
            return;

        anim.AnimateOut(() => gameObject.SetActive(false));
    }
}

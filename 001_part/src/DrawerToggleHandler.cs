/*
 * Opens and closes a drawer through a group of animations. It tweens a "dark" amount, where 1 is
 * closed and 0 is open, and broadcasts each value to listeners. The open state is stored in a
 * named trigger so it can be restored on load.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawerToggleHandler : MonoBehaviour {

    [SerializeField] NamedTrigger trigger_DrawerOpen;
    [SerializeField] SimpleAnimation[] drawerAnims;
    [SerializeField] SimpleAnimation drawerArrowAnim;
    [SerializeField] bool closeOnFinalDay = false;
    public bool isOpen { get; private set; }
    float darkAmount = 0;

    public event System.Action<float> onChangedDarkAmount;
    public event System.Action onOpened;


    void Awake () {
        // The arrow stays hidden until something else activates it; closing animates it out and
        // hides it again.
        drawerArrowAnim.gameObject.SetActive (false);
    }

    void Start () {
        // Starts fully dark (closed) before any restored open state overrides it.
        SetDarkValue (1);

        if (trigger_DrawerOpen != null) {

            // Restores the open state unless closeOnFinalDay is set and the save's currentDayIndex
            // equals 17.
            if (!closeOnFinalDay || (PlayerData.currentSave.currentDayIndex != 17)) {
                if (trigger_DrawerOpen.IsSet ()) {
                    isOpen = true;
                    for (int i = 0; i < drawerAnims.Length; i++) {
                        // Jumps straight to the open pose without animating.
                        drawerAnims[i].GoToEnd ();
                    }
                    SetDarkValue (0);
                }
            }
        }
    }

    public void Close () {
        if (isOpen) {
            ToggleOpen ();
        }
    }

    public void ToggleOpen () {
        isOpen = !isOpen;

        if (isOpen) {
            SimpleAnimation.AnimateGroupIn (drawerAnims);
            // Tweens from the current darkAmount, not from 1, so toggling mid-tween continues
            // smoothly.
            LeanTween.value (darkAmount, 0, 0.5f).setOnUpdate (SetDarkValue).setEase (LeanTweenType.easeOutCubic);
            if (trigger_DrawerOpen != null) {
                // Persists the open state so Start restores it next time.
                trigger_DrawerOpen.Set ();
            }
            SoundManager.PlaySingleWithPitch (SoundManager.Instance.sfx.drawerOpen, 1, Random.Range (0.9f, 1.1f));
            onOpened?.Invoke ();
        } else {
            drawerArrowAnim.AnimateOut (() => drawerArrowAnim.gameObject.SetActive (false));
            SimpleAnimation.AnimateGroupOut (drawerAnims);
            LeanTween.value (darkAmount, 1, 0.5f).setOnUpdate (SetDarkValue).setEase (LeanTweenType.easeInCubic);
            if (trigger_DrawerOpen != null) {
                trigger_DrawerOpen.UnSet ();
            }
            SoundManager.PlaySingleWithPitch (SoundManager.Instance.sfx.drawerClose, 1, Random.Range (0.9f, 1.1f));
        }
    }

    void SetDarkValue (float val) {
        darkAmount = val;
        // Listeners get every intermediate tween value.
        onChangedDarkAmount?.Invoke (darkAmount);
    }

}

/*
 * Controls the Explore button's visibility and its one-time unlock. On Start the button is shown
 * only if the save has exploration activated, and the explore trigger is set to match. Until the
 * unlock, it watches the map item's darkness. Once darkness drops below 0.2 and the map has been
 * found, it spawns a compass at the map, tweens it to the button, saves the unlock and sets the
 * trigger. The button appears when the compass arrives. Map events hide the button while they run
 * and show it again when they end.
 */
using UnityEngine;

public class ExploreButtonRevealer : MonoBehaviour
{
    [SerializeField] private GameObject prefab_Compass;
    [SerializeField] private Item undermereMapItem;
    [SerializeField] private GameObject exploreButton;
    [SerializeField] private Transform compassPos;
    [SerializeField] private NamedTrigger trigger_ExploreActive;


    // --- UNITY METHODS --- //

    void OnEnable()
    {
        undermereMapItem.onLocationDarknessChanged += OnDarknessChangedForUndermereMap;
        MapEvent.onStartedMapEvent += OnStartedMapEvent;
        MapEvent.onExitedMapEvent += OnExitedMapEvent;
    }

    void OnDisable()
    {
        undermereMapItem.onLocationDarknessChanged -= OnDarknessChangedForUndermereMap;
        MapEvent.onStartedMapEvent -= OnStartedMapEvent;
        MapEvent.onExitedMapEvent -= OnExitedMapEvent;
    }

    private void Start()
    {
        exploreButton.SetActive(PlayerData.currentSave.exploreActivated);
        // Brings the trigger back in line for saves where exploration is activated but the trigger
        // is not set.
        if(PlayerData.currentSave.exploreActivated && !trigger_ExploreActive.IsSet())
        {
            trigger_ExploreActive.Set();
        }
    }

    // --- PRIVATE METHODS --- //

    private void OnDarknessChangedForUndermereMap(float darkness)
    {
        // Exploration is already unlocked, so the listener removes itself and does nothing more.
        if(PlayerData.currentSave.exploreActivated)
        {
            undermereMapItem.onLocationDarknessChanged -= OnDarknessChangedForUndermereMap;
        }
        else
        {
            // For example, darkness 0.15 with the map found unlocks exploration. Darkness 0.25, or
            // a map not yet found, leaves the listener waiting for the next change.
            if (darkness < 0.2f && PlayerData.currentSave.ItemHasBeenFound(undermereMapItem.itemData))
            {
                // The compass is parented to the button's parent, so its local position and the
                // button's are in the same space.
                GameObject compass = Instantiate(prefab_Compass, undermereMapItem.transform.position, Quaternion.identity, exploreButton.transform.parent);
                // The target is the button's local position plus compassPos's local offset. The
                // compass reaches it 1 s after a 0.5 s delay.
                LeanTween.moveLocal(compass, exploreButton.transform.localPosition + compassPos.localPosition, 1f).setDelay(0.5f).setEase(LeanTweenType.easeInOutCubic).setOnComplete(() =>
                {
                    OnCompassMoved(compass);
                });

                // Unsubscribing right away means later darkness changes during the 1.5 s flight
                // can't spawn a second compass.
                undermereMapItem.onLocationDarknessChanged -= OnDarknessChangedForUndermereMap;

                PlayerData.currentSave.exploreActivated = true;
                trigger_ExploreActive.Set();

                SoundManager.PlaySingle(SoundManager.Instance.sfx.unlockExplore, 1f);
            }
        }
    }

    void OnCompassMoved(GameObject compass)
    {
        Destroy(compass);
        exploreButton.SetActive(true);

        SoundManager.PlaySingle(SoundManager.Instance.sfx.buttonAppear, 0.6f);
    }

    void OnStartedMapEvent(Vector3 pos)
    {
        exploreButton.SetActive(false);
    }

    void OnExitedMapEvent()
    {
        exploreButton.SetActive(true);
    }
}

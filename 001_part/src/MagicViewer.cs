/*
 * Viewing device that switches on when the required plant is placed in its slot. Until then,
 * Update checks the slot every frame: the required plant, or any plant when the cheat flag is set,
 * activates it, and any other plant is ejected and reported to the wrong-plant handler. Activation
 * is saved in player data, identifies the plant, hides the slot, turns on the camera effect and
 * plays the activation animation, then loops the active idle. The camera's culling mask depends on
 * whether the device is on and which of it or the magnifying glass was last brought to the top.
 */
using NormeRio.Localization;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class MagicViewer : MonoBehaviour
{
    #region Properties
    public GameEvent onPlantIdentified;

    public PlantData plantRequired;

    public PlantSlot plantSlot;
    public PlantSlotMini plantSlotMini;

    public Camera cam;
    public LayerMask camCullingMask_Inactive;
    public LayerMask camCullingMask_Active;

    public LayerMask magnifyingGlassLayer;

    public SkeletonGraphic skeletongGraphic;
    [SpineAnimation]
    public string activatedIdleAnim;
    [SpineAnimation]
    public string activateAnim;
    [SpineAnimation]
    public string wrongPlantAnim;

    public CardAnimEffect cameraEffect;

    private WrongPlantHandler wrongPlantHandler;

    public GameEvent resetHintActionEvent;
    #endregion

    #region public method
    void Awake()
    {
        cameraEffect.enabled = false;
        cam.cullingMask = camCullingMask_Inactive;

        wrongPlantHandler = FindObjectOfType<WrongPlantHandler>();
    }

    void Start()
    {
        // Restores the activated look from saved data, without replaying the activation, its
        // sounds or its achievement.
        if (PlayerData.instance.viewingDeviceHasBeenActivated)
        {
            cameraEffect.enabled = true;

            skeletongGraphic.AnimationState.SetAnimation(0, activatedIdleAnim, true);

            plantSlot.gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Activate sets the saved flag, which ends this polling, so activation happens only once.
        if (!PlayerData.instance.viewingDeviceHasBeenActivated && plantSlot.currentPlant != null)
        {
            //correct plant
            if (plantSlot.currentPlant.plantData == plantRequired || PlayerData.instance.acceptAnyPlantCheatEnabled)
            {
                Activate();
            }
            //wrong plant
            else
            {
                WrongPlant();
            }
        }
    }

    void WrongPlant()
    {
        plantSlot.ReleaseCurrentPlant();
        plantSlotMini.OnStopDraggingPlant();

        skeletongGraphic.AnimationState.SetAnimation(0, wrongPlantAnim, false);

        wrongPlantHandler.OnWrongPlantUsed(plantSlot, LocalizationService.GetPhraseTranslation("narration_mistake"));
    }

    void Activate()
    {
        PlayerData.instance.viewingDeviceHasBeenActivated = true;

        if (magnifyingLayerVisible)
        {
            // LayerMask converts to int, so + adds the two masks. That matches a bitwise union
            // only when they share no bits, e.g. 0b0011 + 0b0100 = 0b0111.
            cam.cullingMask = camCullingMask_Active + magnifyingGlassLayer;
        }
        else
        {
            cam.cullingMask = camCullingMask_Active;
        }

        // Identifies the plant before the slot releases it.
        PlayerData.instance.OnPlantIdentified(plantSlot.currentPlant);
        onPlantIdentified.Raise();

        plantSlot.ReleaseCurrentPlant();
        plantSlot.gameObject.SetActive(false);

        cameraEffect.enabled = true;

        // Clearing tracks and resetting bones and slots makes the activation animation start from
        // the setup pose rather than from whatever pose was showing.
        skeletongGraphic.AnimationState.ClearTracks();
        skeletongGraphic.Skeleton.SetBonesToSetupPose();
        skeletongGraphic.Skeleton.SetSlotsToSetupPose();

        skeletongGraphic.AnimationState.SetAnimation(0, activateAnim, false).Complete += OnActivateAnimComplete;

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.startViewer);
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.useRightPlant);

        resetHintActionEvent.Raise();

        //notify DeskItem
        var deskItem = GetComponent<DeskItem>();
        if (deskItem != null)
        {
            deskItem.OnActivatedMagicViewer();
        }

        SteamAchievements.AwardAchievement("HiddenTexts");
    }

    void OnActivateAnimComplete(TrackEntry trackEntry)
    {
        trackEntry.Complete -= OnActivateAnimComplete;

        //play idle anim
        skeletongGraphic.AnimationState.SetAnimation(0, activatedIdleAnim, true);
    }

    /// <summary>
    /// True after OnMagicViewerBroughtToTop; false at start and after
    /// OnMagnifyingGlassBroughtToTop. Activate reads it to decide whether the magnifying glass
    /// layer goes into the mask.
    /// </summary>
    private bool magnifyingLayerVisible;
    public void OnMagnifyingGlassBroughtToTop()
    {
        magnifyingLayerVisible = false;

        if (PlayerData.instance.viewingDeviceHasBeenActivated)
        {
            cam.cullingMask = camCullingMask_Active;
        }
        else
        {
            cam.cullingMask = camCullingMask_Inactive;
        }
    }

    public void OnMagicViewerBroughtToTop()
    {
        magnifyingLayerVisible = true;

        if (PlayerData.instance.viewingDeviceHasBeenActivated)
        {
            cam.cullingMask = camCullingMask_Active + magnifyingGlassLayer;
        }
        else
        {
            cam.cullingMask = camCullingMask_Inactive + magnifyingGlassLayer;
        }
    }
    #endregion
}

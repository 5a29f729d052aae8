/*
 * Watches a set of item slots and, once every slot holds an item from the solution list, opens a
 * door animation, then moves the camera and transitions to the heart scene. Slot events drive a
 * check after each added item. The open animation's completion callback starts the camera change
 * and screen transition. The transition's completion fades sound and loads the next scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeartDoorway : MonoBehaviour
{
    [SerializeField]
    Spine.Unity.SkeletonGraphic skeletonGraphic;
    [SerializeField, Spine.Unity.SpineAnimation]
    string anim_Open;

    [SerializeField]
    ItemSlot[] itemSlots;

    [SerializeField]
    List<ItemData> solution;

    [SerializeField]
    CameraMover cameraMover;

    [SerializeField]
    ScreenTransition screenTransition;

    [SerializeField]
    NamedTrigger trigger_HeartEnding;

    private void OnEnable()
    {
        for(int i=0; i<itemSlots.Length; i++)
        {
            itemSlots[i].onAddedItem += OnAddedItem;
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < itemSlots.Length; i++)
        {
            itemSlots[i].onAddedItem -= OnAddedItem;
        }
    }

    private void OnAddedItem(bool addingFromStart)
    {
        // Slots filled while restoring saved state skip the placement sound but still run the
        // check.
        if (!addingFromStart)
        {
            SoundManager.PlayRandom(SoundManager.Instance.sfx.putDown_OnWeighingScales, 0.3f);
        }

        if (PassesCheck())
        {
            CompletePuzzle();
        }
    }

    private bool PassesCheck()
    {
        // Slot order does not matter; an empty slot or an item outside the solution fails at once.
        for(int i=0; i < itemSlots.Length; i++)
        {
            if (!itemSlots[i].isOccupied)
                return false;

            if(!solution.Contains(itemSlots[i].currentItem.itemData))
                return false;
        }

        return true;
    }

    private void CompletePuzzle()
    {
        trigger_HeartEnding.Set();

        var skeletonAnim = skeletonGraphic.AnimationState.SetAnimation(0, anim_Open, false);
        // Zero mix duration starts the open animation without blending from the previous one.
        skeletonAnim.MixDuration = 0;
        skeletonAnim.Complete += OnFinishedAnim;

        SoundManager.PlaySingle(SoundManager.Instance.sfx.vaultSolutionSuccess, 1f);
    }

    private void OnFinishedAnim(Spine.TrackEntry anim)
    {
        // Unsubscribes so this handler runs once for this completion.
        anim.Complete -= OnFinishedAnim;

        cameraMover.SetCameraMode(CameraMode.HeartOfTheShop);
        GoToHeart();
    }

    private void GoToHeart()
    {
        screenTransition.AnimateOut(() => LoadHeart());
        SoundManager.PlaySingle(SoundManager.Instance.sfx.cameraMove, 1f);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.characterBio_CharacterEnter, 1f);
    }

    private void LoadHeart()
    {
        SoundManager.StopAllAmbient(1f);
        SoundManager.StopAllMusic(2f);

        LoadingScreen.LoadScene("Scene_HeartOfTheShop");
    }
}

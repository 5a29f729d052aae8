/*
 * Clock button that flips between the front and back faces and saves the shown side in
 * PlayerData.currentSave.clockShowingFrontFace. A click inverts the flag, then runs AnimateIn on
 * the animation group of the face being left, with a callback for when it ends. That callback
 * swaps which 2D face object is active to match the flag and runs AnimateOut on the new face's
 * group. Start hides the texture camera and the 3D face and shows the saved side.
 */
using UnityEngine;

public class ClockFlipper : ButtonClickHandler
{
    [SerializeField]
    private GameObject clockFace_2D;
    [SerializeField]
    private GameObject clockFace_3D;
    [SerializeField]
    private GameObject clockFace_2D_Front;
    [SerializeField]
    private GameObject clockFace_2D_Back;
    [SerializeField]
    private AnimationGroup anims_Front;
    [SerializeField]
    private AnimationGroup anims_Back;
    [SerializeField]
    private Camera camera_TextureCreator;

    private void Start()
    {
        camera_TextureCreator.gameObject.SetActive(false);
        clockFace_3D.SetActive(false);
        // update which face is visible
        ShowAndHideClockFaces();
    }

    protected override void OnClick()
    {
        ToggleClock();
        SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.clockButtonPress, 1f, Random.Range(0.8f, 1.2f));
        SoundManager.PlaySingle(SoundManager.Instance.sfx.clockRotate, 1f, false);
    }

    private void ToggleClock()
    {
        // The flag is inverted before animating, so the halfway callbacks read the new side when
        // they swap faces.
        PlayerData.currentSave.clockShowingFrontFace = !PlayerData.currentSave.clockShowingFrontFace;

        if(PlayerData.currentSave.clockShowingFrontFace)
        {
            // Now going to the front: the back group animates in first, and
            // OnReachedHalfWayToFront then shows the front and animates it out.
            anims_Back.AnimateIn(OnReachedHalfWayToFront);
        }
        else
        {
            anims_Front.AnimateIn(OnReachedHalfWayToBack);
        }
    }

    private void OnReachedHalfWayToBack()
    {
        ShowAndHideClockFaces();
        anims_Back.AnimateOut();
    }

    private void OnReachedHalfWayToFront()
    {
        ShowAndHideClockFaces();
        anims_Front.AnimateOut();
    }

    /// <summary>
    /// Renders the back face by moving the 2D clock 100 units along z from the texture camera,
    /// rendering once and restoring its position.
    /// </summary>
    private void CreateBackTexture()
    {
        camera_TextureCreator.gameObject.SetActive(true);

        // show the opposite texture
        clockFace_2D_Front.SetActive(false);
        clockFace_2D_Back.SetActive(true);

        // move the clock far away temporarily
        Vector3 originalPosition = clockFace_2D.transform.position;
        Vector3 pos = camera_TextureCreator.transform.position;
        pos.z += 100f;
        clockFace_2D.transform.position = pos;
        // render the texture
        camera_TextureCreator.Render();
        // return the clock face back to it's normal location
        clockFace_2D.transform.position = originalPosition;

        camera_TextureCreator.gameObject.SetActive(false);
    }

    private void ShowAndHideClockFaces()
    {
        // Exactly one 2D face is active, chosen by the saved flag.
        clockFace_2D_Front.SetActive(PlayerData.currentSave.clockShowingFrontFace);
        clockFace_2D_Back.SetActive(!PlayerData.currentSave.clockShowingFrontFace);
    }

    private void OnFlipped()
    {
        clockFace_2D.SetActive(true);
        clockFace_3D.SetActive(false);
    }
}

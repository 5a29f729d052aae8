/*
 * Turns an envelope item into its letter item with an opening animation. On enable it finds the
 * parent Item and click detector and listens for clicks. Start skins the closed UI images and the
 * 3D envelope meshes from the item's EnvelopeItemData style. The first click pulls the item into
 * inspection if needed and runs Open, which spawns a hidden letter item, records the item changes
 * in the save and plays the envelope clip. The clip's end callback starts the letter animations.
 * When the grouped animations finish, OnOpenedLetter puts the letter in the envelope's place and
 * destroys the envelope.
 */
using Animancer;
using UnityEngine;
using UnityEngine.UI;

public class EnvelopeOpenAnimator : MonoBehaviour
{
    [SerializeField] private Image image_ClosedTop;
    [SerializeField] private Image image_ClosedMiddle;

    [SerializeField] private SkinnedMeshRenderer renderer_Top;
    [SerializeField] private SkinnedMeshRenderer renderer_TopBack;
    [SerializeField] private MeshRenderer renderer_Middle;
    [SerializeField] private MeshRenderer renderer_Back;
    [SerializeField] private Item itemWrapperPrefab;

    [SerializeField] private GameObject closedState;
    
    [SerializeField] private AnimancerComponent envelopeAnimator;
    [SerializeField] private AnimationClip clip_OpenEnvelope;
    [SerializeField] private float speed_Envelope = 1;
    
    [SerializeField] private AnimancerComponent letterAnimator;
    [SerializeField] private AnimationClip clip_OpenLetter;
    [SerializeField] private float speed_Letter = 1;
    [SerializeField] private SkinnedMeshRenderer paperRenderer;
    [SerializeField] private SkinnedMeshRenderer paperBackRenderer;
    [SerializeField] private SimpleAnimation letterMoveAnim;


    /// <summary>
    /// These animations play together once the envelope clip ends. Their group completion callback
    /// swaps the envelope for the real letter item.
    /// </summary>
    [SerializeField] private SimpleAnimation[] simpleAnims;

    // --- PRIVATE VARS --- //

    private bool isOpen;

    /// <summary>
    /// Kept so the end callback can stop the envelope clip from repeating.
    /// </summary>
    private AnimancerState envelopeAnimState;

    private ItemClickDetector itemClickDetector;

    private Item item;

    private Item letterItem;

    // --- UNITY METHODS --- //

    private void OnEnable()
    {
        // The lookups run only while the fields are null, so later enables reuse the cached
        // components and only resubscribe.
        if (item == null)
        {
            item = GetComponentInParent<Item>();
        }
        if (itemClickDetector == null)
        {
            itemClickDetector = GetComponentInParent<ItemClickDetector>();
        }

        // Subscribing here and unsubscribing in OnDisable keeps one click handler registered
        // across enable and disable cycles.
        if (itemClickDetector != null)
        {
            itemClickDetector.onClicked += OnClicked;
        }
    }

    private void OnDisable()
    {
        if (itemClickDetector != null)
        {
            itemClickDetector.onClicked -= OnClicked;
        }
    }

    private void Awake()
    {
        // The animated envelope and letter rigs stay hidden until Open, so before that only
        // closedState is visible.
        envelopeAnimator.gameObject.SetActive(false);
        letterAnimator.gameObject.SetActive(false);
    }

    private void Start()
    {
        // The parent item's data must be EnvelopeItemData, because the as-cast yields null for any
        // other type.
        EnvelopeItemData data = item.itemData as EnvelopeItemData;

        image_ClosedTop.sprite = data.envelopeStyle.sprite_Top;
        image_ClosedMiddle.sprite = data.envelopeStyle.sprite_Middle;

        // The 3D flap, middle and back use the same textures as the style's sprites, so the
        // animated model matches the flat closed images.
        renderer_Top.material.SetTexture("_BaseMap", data.envelopeStyle.sprite_Top.texture);
        renderer_TopBack.material.SetTexture("_BaseMap", data.envelopeStyle.sprite_TopBack.texture);
        renderer_Middle.material.SetTexture("_BaseMap", data.envelopeStyle.sprite_Middle.texture);
        renderer_Back.material.SetTexture("_BaseMap", data.envelopeStyle.sprite_Back.texture);
    }

    // --- PRIVATE METHODS --- //

    private void OnClicked()
    {
        // Items that are not on a flat surface and not already inspected are inspected first, and
        // opening proceeds in the same click.
        if(!(item.currentLocation is FlatSurface) && !item.itemInspector.beingInspected)
        {
            // Bring into inspection, which will fix its position where it is in worldspace world position.
            item.itemInspector.StartInspect(false);
        }

        if (!isOpen)
        {
            Open();
        }
    }

    private void Open()
    {
        // isOpen is set as the animation starts, so clicks during the animation can't spawn a
        // second letter.
        if (!isOpen)
        {
            EnvelopeItemData data = item.itemData as EnvelopeItemData;
            // The letter is created at the envelope's position under the same parent and is added
            // to the envelope's current location if it has one.
            letterItem = Instantiate(itemWrapperPrefab, item.transform.position, Quaternion.identity, item.transform.parent);
            letterItem.SetItemData(data.letterData);
            if (item.currentLocation != null)
            {
                item.currentLocation.AddItem(letterItem, false, true, false);
            }

            // Init returns a RenderTexture of the letter's contents, which becomes the animated
            // paper's front. The paper back uses the paper sprite's texture.
            RenderTexture letterRenderTexture = letterItem.GetComponentInChildren<Letter>().Init(data.letterData);

            closedState.SetActive(false);

            envelopeAnimator.gameObject.SetActive(true);
            letterAnimator.gameObject.SetActive(true);

            paperRenderer.material.SetTexture("_BaseMap", letterRenderTexture);
            paperBackRenderer.material.SetTexture("_BaseMap", data.letterData.paper.texture);

            letterItem.gameObject.SetActive(false); // At first, get rid of the letter because we need to animate it from a bit inside the envelope.

            isOpen = true;
            envelopeAnimState = envelopeAnimator.Play(clip_OpenEnvelope);
            envelopeAnimState.Time = 0f;
            envelopeAnimState.Speed = speed_Envelope;
            envelopeAnimState.Events.OnEnd = OnOpenedEnvelope;

            // The save is updated as the animation starts: the envelope is marked used, and the
            // letter is added and marked found.
            PlayerData.currentSave.UseItem(data.ID);
            PlayerData.currentSave.AddItem(data.letterData.ID);
            PlayerData.currentSave.FindItem(data.letterData.ID);

            SoundManager.PlaySingle(SoundManager.Instance.sfx.envelopeOpen, 1f);
        }
    }

    private void OnOpenedEnvelope()
    {
        envelopeAnimState.IsPlaying = false; // Prevent the same animation on repeat
        // letterMoveAnim slides the letter out and then calls OpenLetter. At the same time, the
        // grouped animations run and call OnOpenedLetter once they all finish.
        letterMoveAnim.AnimateIn(OpenLetter);

        SimpleAnimation.AnimateGroupIn(simpleAnims, OnOpenedLetter);
        SoundManager.PlaySingle(SoundManager.Instance.sfx.letterPullOut, 1f);
    }

    private void OpenLetter()
    {
        AnimancerState letterAnimState = letterAnimator.Play(clip_OpenLetter);
        letterAnimState.Time = 0f;
        letterAnimState.Speed = speed_Letter;

        SoundManager.PlaySingle(SoundManager.Instance.sfx.letterOpen, 1f);
    }

    private void OnOpenedLetter()
    {
        envelopeAnimator.gameObject.SetActive(false);
        letterAnimator.gameObject.SetActive(false);

        // The letter takes over the envelope's position, parent and previous location, so
        // returning it later sends it to where the envelope came from.
        letterItem.transform.position = item.transform.position;
        letterItem.transform.SetParent(item.transform.parent);
        letterItem.gameObject.SetActive(true);
        letterItem.SetPrevLocation(item.prevLocation, item.prevPos);

        if (item.itemInspector.beingInspected)
        {
            // Call start inspect method so that the letter can extract its position where its wrapper object was being held during inspection.
            // Pass in true so that instead the current inspector container takes it. This means the letter will be held in the hand during inspection.
            letterItem.itemInspector.StartInspect(true);
            letterItem.SetTempPrevLocation(item.tempPrevLocation, item.tempPrevPos);
        }

        letterItem.MarkReadyToSave();
            
        // Force saving the data in case the object immediately gets destroyed.
        letterItem.UpdateSaveData();

        // The envelope is detached from its location before it is destroyed, leaving the letter in
        // its place.
        item.RemoveFromCurrentLocation();
        Destroy(item.gameObject);
    }
}

/*
 * Runs the reveal popup for newly acquired plants or elixirs. It instantiates each plant's large
 * prefab and picks a localized heading. A shader transition then plays on a render-texture image,
 * the plant and rays pop in, and the popup waits for OK. OK from the button or the Submit action
 * is ignored until the reveal ends, then the transition plays backwards and the object is
 * destroyed. During each transition the real content sits off screen at x 10000.
 */
using NormeRio.Localization;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class NewPlantAcquired : MonoBehaviour
{
    public TextMeshProUGUI text_Acquired;
    public GameObject mainContainer;

    public RawImage image_RT;
    public Image image_Plant;
    public GameObject plantAndRayContainer, plantContainer;
    public SwitchableButton button_OK;

    float time = 2.7f;
    bool canClickOK;

    bool done;

    PlayerInput playerInput;
    InputAction submitAction;

    void Awake()
    {
        // The material is copied so _Progress and _Direction changes affect only this popup's
        // image, not others sharing the asset.
        image_RT.material = Instantiate(image_RT.material);
        image_RT.material.SetFloat("_Progress", 0);
        plantAndRayContainer.SetActive(false);
    }

    void OnEnable()
    {
        button_OK.button.onClick.AddListener(OnClickOK);

        if (!playerInput) playerInput = FindObjectOfType<PlayerInput>();
        // The PlayerInput and the Submit action are looked up only on the first enable.
        submitAction ??= playerInput.actions["Submit"];
        submitAction.performed += OnSubmit;
    }

    void OnDisable()
    {
        submitAction.performed -= OnSubmit;
        button_OK.button.onClick.RemoveListener(OnClickOK);
    }

    void OnSubmit(InputAction.CallbackContext obj)
    {
        OnClickOK();
    }

    void OnClickOK()
    {
        // Ignored until the reveal has finished, and again after the first accepted press, so
        // repeated presses cannot restart the exit.
        if (!canClickOK)
        {
            return;
        }

        AnimateOut();
        canClickOK = false;
    }

    public void Init(PlantData[] plantData)
    {
        for (int i = 0; i < plantData.Length; i++)
        {
            AddPlant(plantData[i]);
        }

        // A single entry gets the elixir or plant singular heading; any other count, zero
        // included, gets the plural.
        if (plantData.Length == 1)
        {
            if (plantData[0] is ElixirData)
            {
                text_Acquired.text = LocalizationService.GetPhraseTranslation("elixir_acquired");
            }
            else
            {
                text_Acquired.text = LocalizationService.GetPhraseTranslation("plant_acquired");
            }
        }
        else
        {
            text_Acquired.text = LocalizationService.GetPhraseTranslation("plants_acquired");
        }
        AnimateIn();
    }

    public void Init(PlantData plantData)
    {
        AddPlant(plantData);
        if(plantData is ElixirData)
        {
            text_Acquired.text = LocalizationService.GetPhraseTranslation("elixir_acquired");
        } else
        {
            text_Acquired.text = LocalizationService.GetPhraseTranslation("plant_acquired");
        }
        AnimateIn();
    }

    void AddPlant(PlantData plantData)
    {
        // Hides the placeholder image; the instantiated prefabs are shown in plantContainer
        // instead.
        image_Plant.gameObject.SetActive(false);
        GameObject plantEntry = Instantiate(plantData.large, plantContainer.transform);

        if(plantData is ElixirData)
        {
            // GetComponentInChildren also searches the prefab root, so the Liquid may sit on
            // either.
            plantEntry.GetComponentInChildren<Liquid>().enabled = false;
        }

        Vector3 pos = plantEntry.transform.localPosition;
        // Lowers the entry by 30% of its own height, e.g. 400 tall gives y = −120.
        pos.y = -plantEntry.GetComponent<RectTransform>().rect.height * 0.3f;
        plantEntry.transform.localPosition = pos;
    }

    void PrepareToAnimate()
    {
        image_RT.gameObject.SetActive(true);
        Vector3 pos = mainContainer.transform.localPosition;
        // The real content is moved far off screen so only the transition image shows;
        // OnAnimatedIn moves it back.
        pos.x = 10000;
        mainContainer.transform.localPosition = pos;
    }

    void AnimateIn()
    {
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.gotNewPlant, 1);
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.fieryWhoosh, 0.5f);
        
        PrepareToAnimate();

        plantAndRayContainer.SetActive(false);

        // Direction 1 with _Progress rising from 0 plays the transition forward.
        image_RT.material.SetFloat("_Direction", 1);
        image_RT.material.SetFloat("_Progress", 0);

        // Drives _Progress from 0 to 1 over 2.7 s, then hands over to OnAnimatedIn.
        LeanTween.value(gameObject, 0, 1, time).
         setEase(LeanTweenType.easeInOutCubic).setOnUpdate(OnUpdateVal).setOnComplete(OnAnimatedIn);

         // At 70% of the reveal, about 1.89 s, the plant and rays pop in with an elastic scale.
         LeanTween.delayedCall(time * 0.7f, AnimateInSecondary);
    }

    void AnimateInSecondary()
    {
        plantAndRayContainer.SetActive(true);
        plantAndRayContainer.transform.localScale = Vector3.zero;
        LeanTween.scale(plantAndRayContainer, Vector3.one, 0.8f).setEase(LeanTweenType.easeOutElastic);
    }

    void OnAnimatedIn()
    {
        image_RT.gameObject.SetActive(false);

        Vector3 pos = mainContainer.transform.localPosition;
        pos.x = 0;
        mainContainer.transform.localPosition = pos;

        // OK is accepted only from here on.
        canClickOK = true;
    }

    void OnUpdateVal(float val)
    {
        image_RT.material.SetFloat("_Progress", val);
    }

    void AnimateOut()
    {
        PrepareToAnimate();

        // Direction −1, with _Progress falling from 1 to 0 over one second, plays the transition
        // backwards.
        image_RT.material.SetFloat("_Direction", -1);

        LeanTween.value(gameObject, 1, 0, 1).setOnUpdate(OnUpdateVal).setOnComplete(OnComplete);
        // The plant and rays shrink away in 0.2 s, well before the transition ends.
        LeanTween.scale(plantAndRayContainer, Vector3.zero, 0.2f);

        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.fieryWhoosh, 0.5f);

        done = true;
    }

    void OnComplete()
    {
        Destroy(gameObject);
    }
}

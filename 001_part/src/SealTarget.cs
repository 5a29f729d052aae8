/*
 * Shows one seal slot's dice requirement as radially arranged face icons and tracks a two-step
 * claim. A click toggles a pre-bank selection, and Bank or OnBanked makes the claim permanent
 * until the next SetTarget. isSelected is true only between those two steps. Each selection change
 * raises onClaimedDiceChanged, which Seal re-raises. The claim button is shown only when
 * DiceRoller.CanClaim accepts diceRequired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SealTarget : MonoBehaviour
{
    [SerializeField]
    private Button button_ClaimTarget;

    [SerializeField]
    private GameObject preClaimHighlight;

    [SerializeField]
    private TargetDice prefab_TargetDice;
    [SerializeField]
    private RadialLayout radialLayout;

    [SerializeField]
    private GameObject preBankHighlight;

    [SerializeField]
    private Image image_Divider;

    [SerializeField]
    private Sprite[] dividers;

    [SerializeField]
    private GameObject onClaimVisuals;

    [SerializeField]
    private GameObject trails;

    [SerializeField]
    private AnimationGroup onClaimTargetInAnims, onClaimTargetOutAnims;

    private List<TargetDice> symbols;

    private bool claimed_PreBank = false;

    public List<int> diceRequired { get; private set; }
    public bool isClaimed { get; private set; } = false;
    public bool isSelected => claimed_PreBank && !isClaimed;

    public event System.Action onClaimedDiceChanged;

    private void OnEnable()
    {
        button_ClaimTarget.onClick.AddListener(OnClickClaimTarget);
    }

    private void OnDisable()
    {
        button_ClaimTarget.onClick.RemoveListener(OnClickClaimTarget);
    }

    /// <summary>
    /// Resets both claim flags and all claim visuals, then rebuilds the icons. A single die gets
    /// radius 0 so that it sits centred, while two or more use radius 110. The offset depends on
    /// the count, and four dice fall through to 0.
    /// </summary>
    public void SetTarget(List<int> dice)
    {
        claimed_PreBank = false;
        isClaimed = false;

        onClaimVisuals.SetActive(false);
        preBankHighlight.SetActive(false);
        button_ClaimTarget.gameObject.SetActive(false);
        preClaimHighlight.SetActive(false);
        trails.SetActive(true);


        onClaimTargetOutAnims.AnimateIn(null, false);
        onClaimTargetInAnims.AnimateOut(null, false);

        if (dice.Count < 2)
        {
            image_Divider.gameObject.SetActive(false);
        }
        else
        {
            image_Divider.gameObject.SetActive(true);
            // dividers is indexed from two dice upward: two dice use dividers[0] and five use
            // dividers[3].
            image_Divider.sprite = dividers[dice.Count - 2];
        }

        radialLayout.transform.DestroyAllChildren();

        if (dice.Count == 1)
        {
            radialLayout.SetRadius(0);
        }
        else
        {
            radialLayout.SetRadius(110);
        }

        if (dice.Count <= 2)
        {
            radialLayout.SetOffset(-90);
        }
        else if (dice.Count == 3)
        {
            radialLayout.SetOffset(-30);
        }
        else if (dice.Count == 5)
        {
            radialLayout.SetOffset(90);
        }
        else
        {
            radialLayout.SetOffset(0);
        }

        diceRequired = dice;

        symbols = new List<TargetDice>();
        for (var i = 0; i < dice.Count; i++)
        {
            TargetDice targetDice = Instantiate(prefab_TargetDice, radialLayout.transform);
            targetDice.SetDice(dice[i]);
            symbols.Add(targetDice);
        }

        // StartCoroutine needs an active object; while this target is inactive, the deferred
        // layout update is not run.
        if (gameObject.activeInHierarchy)
            StartCoroutine(WaitAndThenUpdateLayout());
    }

    /// <summary>
    /// Waits until the end of the frame, after the new icons have been instantiated, before laying
    /// them out.
    /// </summary>
    private IEnumerator WaitAndThenUpdateLayout()
    {
        yield return new WaitForEndOfFrame();
        radialLayout.UpdateLayout();
    }

    public void HideAvailability()
    {
        button_ClaimTarget.gameObject.SetActive(false);
        preClaimHighlight.SetActive(false);
    }

    /// <summary>
    /// Leaves a selected or claimed target untouched. Otherwise it shows the button and highlight
    /// only when the roll meets the requirement.
    /// </summary>
    public void UpdateAvailability(DiceRoller diceRoller)
    {
        if (isClaimed || claimed_PreBank)
        {
            return;
        }

        button_ClaimTarget.gameObject.SetActive(IsTargetReached(diceRoller));
        // Reads activeInHierarchy, so the highlight stays off while this target is inactive, even
        // when the roll qualifies.
        preClaimHighlight.SetActive(button_ClaimTarget.gameObject.activeInHierarchy);
    }

    public bool IsTargetReached(DiceRoller diceRoller)
    {
        return diceRoller.CanClaim(diceRequired);
    }

    /// <summary>
    /// A second click deselects. The event and highlight update before the matching sound plays.
    /// </summary>
    private void OnClickClaimTarget()
    {
        claimed_PreBank = !claimed_PreBank;
        ChangedClaimStatus();

        if (claimed_PreBank)
        {
            SoundManager.PlaySingle(SoundManager.Instance.sfx.selectSeal);
        }
        else
        {
            SoundManager.PlaySingle(SoundManager.Instance.sfx.deselectSeal);
        }
    }

    public void Unclaim()
    {
        claimed_PreBank = false;
        ChangedClaimStatus();
    }

    private void ChangedClaimStatus()
    {
        if (onClaimedDiceChanged != null)
        {
            onClaimedDiceChanged();
        }
        preBankHighlight.SetActive(claimed_PreBank);
    }

    public void OnBanked()
    {
        if (claimed_PreBank)
        {
            Bank();
        }
    }

    /// <summary>
    /// Seal.ClaimAll calls this directly, whatever the selection state. It clears the icons and
    /// button, swaps the claim animations, and turns the trails off 2.5 s later.
    /// </summary>
    public void Bank()
    {
        claimed_PreBank = false;
        isClaimed = true;

        preBankHighlight.SetActive(false);

        radialLayout.transform.DestroyAllChildren();
        button_ClaimTarget.gameObject.SetActive(false);
        preClaimHighlight.SetActive(false);

        onClaimVisuals.SetActive(true);

        onClaimTargetOutAnims.AnimateOut(null, false);
        onClaimTargetInAnims.AnimateIn(null, false);

        LeanTween.delayedCall(2.5f, HideTrails);
    }

    private void HideTrails()
    {
        trails.SetActive(false);
    }
}

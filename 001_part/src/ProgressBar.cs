using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills a UI Image to currentAmount / maxAmount, starting from startingAmount on Start and
/// changing through Add. Subclasses can override Add and read maxAmount and currentAmount.
/// </summary>
public class ProgressBar : MonoBehaviour
{
    [SerializeField]
    protected float maxAmount;
    [SerializeField]
    private float startingAmount;
    [SerializeField]
    private Image image_Bar;

    protected float currentAmount = 0f;

    private void Start()
    {
	    ResetToStart();
    }

    public void ResetToStart()
    {
	    currentAmount = startingAmount;
        SetFillAmount();
    }

    public virtual void Add(float amount)
    {
        currentAmount += amount;
        SetFillAmount();
    }

    private void SetFillAmount()
    {
        // Example: currentAmount 3 with maxAmount 10 gives a fill of 0.3.
        image_Bar.fillAmount = currentAmount / maxAmount;
    }
}

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Older game-over puzzle: rings that start turned out of line; each click on a ring turns it one
/// step, and once every ring is back in line the game-over screen is told it is solved.
/// </summary>
public class DiscPuzzle : MonoBehaviour
{
    [SerializeField] private Transform[] discs;
    [SerializeField] private Button[] discButtons;
    [SerializeField] private int stepsPerTurn = 8;
    [SerializeField] private float turnTime = 0.3f;

    private int[] steps;
    private UnityAction[] listeners;
    private bool solved;

    private void OnEnable()
    {
        listeners = new UnityAction[discButtons.Length];
        for (int i = 0; i < discButtons.Length; i++)
        {
            int index = i;
            listeners[i] = () => TurnDisc(index);
            discButtons[i].onClick.AddListener(listeners[i]);
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < discButtons.Length; i++)
            discButtons[i].onClick.RemoveListener(listeners[i]);
    }

    /// <summary>
    /// Every ring starts at least one step out of line.
    /// </summary>
    private void Start()
    {
        steps = new int[discs.Length];
        for (int i = 0; i < discs.Length; i++)
        {
            steps[i] = Random.Range(1, stepsPerTurn);
            discs[i].localEulerAngles = new Vector3(0, 0, -steps[i] * StepAngle());
        }
    }

    private float StepAngle()
    {
        return 360f / stepsPerTurn;
    }

    private void TurnDisc(int index)
    {
        if (solved || LeanTween.isTweening(discs[index].gameObject))
            return;

        steps[index]++;
        LeanTween.rotateZ(discs[index].gameObject, -steps[index] * StepAngle(), turnTime).setEase(LeanTweenType.easeOutCubic);
        SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.scrape);

        if (IsSolved())
        {
            solved = true;
            SoundManager.Instance.PlaySingle(SoundManager.Instance.sfx.unlock);
            LeanTween.delayedCall(gameObject, turnTime, () => GetComponentInParent<GameOver>().OnCompleted());
        }
    }

    private bool IsSolved()
    {
        for (int i = 0; i < steps.Length; i++)
        {
            if (steps[i] % stepsPerTurn != 0)
                return false;
        }

        return true;
    }
}

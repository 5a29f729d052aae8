/*
 * Navigation button that fades in as the pointer nears it and, with auto-click enabled, fires
 * after the pointer stays inside a narrow band around it for waitTime seconds. A click moves the
 * camera between shop and desk or shifts the shelving area, then sets a navigation trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavButton : ButtonClickHandler
{
    [SerializeField] private CameraMover cameraMover;
    [SerializeField] private ShelvingAreaMover shelvingAreaMover;
    [SerializeField] private Direction direction;

    [SerializeField] private GameObject fillBarBack;
    [SerializeField] private Image fillBar;

    [SerializeField] private NamedTrigger trigger_UsedNavigation;

    private float visibilityThreshold = 4f;
    private float inputThreshold_Horizontal = 5f;
    private float inputThreshold_Vertical = 1f;
    private float waitTime = 0.15f;

    private Image image;
    private Color color;

    private bool autoClickEnabled;
    private float timeUntilInput;

    private void Awake()
    {
        image = GetComponent<Image>();
        color = image.color;
        // Starting at waitTime lets the first frame inside the band click at once.
        timeUntilInput = waitTime;
    }

    public void EnableAutoClick()
    {
        autoClickEnabled = true;
    }

    public void DisableAutoClick()
    {
        autoClickEnabled = false;
    }

    private void Update()
    {
        Vector2 pos = transform.position;
        Vector2 m = Utilities.InputPos();
        float dx = Mathf.Abs(pos.x - m.x);
        float dy = Mathf.Abs(pos.y - m.y);
        // For a z rotation not a multiple of 180, such as 90, dx and dy swap so the thresholds
        // follow the rotated axes.
        if (transform.eulerAngles.z % 180 != 0)
        {
            float t = dx;
            dx = dy;
            dy = t;
        }
        float length = Mathf.Sqrt(dx * dx + dy * dy);

        if (dx < inputThreshold_Horizontal && dy < inputThreshold_Vertical && autoClickEnabled)
        {
            fillBarBack.SetActive(true);
            timeUntilInput += Time.deltaTime;
            if (timeUntilInput >= waitTime)
            {
                // With -1, a repeat click needs waitTime + 1 seconds (1.15) of hovering; the
                // negative fill ratio shows an empty bar meanwhile.
                timeUntilInput = -1;
                OnClick();
            }
        }
        else
        {
            timeUntilInput = 0;
            fillBarBack.SetActive(false);
        }

        if (length < visibilityThreshold)
        {
            // (4 - length) / 3 gives alpha 1 at distance 1 and 0.5 at 2.5.
            color.a = (visibilityThreshold - length) / (visibilityThreshold - 1);
        }
        else
        {
            // This overrides the band check: at dx 4.5, dy 0.5 the pointer is in the band but
            // length ≈ 4.53 exceeds 4, so the timer stays 0.
            color.a = 0;
            timeUntilInput = 0;
            fillBarBack.SetActive(false);
        }
        fillBar.fillAmount = timeUntilInput / waitTime;
        image.color = color;
    }

    protected override void OnClick()
    {
        switch (direction)
        {
            case Direction.Up:
                cameraMover.SetCameraMode(CameraMode.Shop);
                break;
            case Direction.Down:
                cameraMover.SetCameraMode(CameraMode.Desk);
                break;
            case Direction.Left:
                shelvingAreaMover.MoveShelvesRight();
                break;
            case Direction.Right:
                shelvingAreaMover.MoveShelvesLeft();
                break;
        }
        trigger_UsedNavigation.Set();
    }
}

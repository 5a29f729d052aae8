using UnityEngine;

/// <summary>
/// Turns its object steadily around its local axes; it can be paused and resumed.
/// </summary>
public class Rotator : MonoBehaviour
{
    [SerializeField] private Vector3 degreesPerSecond = new Vector3(0, 0, 10f);
    [SerializeField] private bool startPaused;

    private bool isPaused;

    private void Awake()
    {
        isPaused = startPaused;
    }

    private void Update()
    {
        if (!isPaused)
            transform.Rotate(degreesPerSecond * Time.deltaTime);
    }

    public void Pause()
    {
        isPaused = true;
    }

    public void UnPause()
    {
        isPaused = false;
    }
}

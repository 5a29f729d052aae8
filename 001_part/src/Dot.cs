using UnityEngine;

/// <summary>
/// Raises its event and destroys itself when the input comes within range. It stays inert until
/// Init is called.
/// </summary>
public class Dot : MonoBehaviour
{
    [SerializeField] private GameEvent onDotDestroyedEvent;

    private bool initialised;
    private float range = 0.5f;

    public void Init()
    {
        initialised = true;
    }

    private void Update(){
        if(!initialised) return;

        // Check if input is within the range of this dot, if it is, destroy it.
        if(Vector2.Distance(Utilities.InputPos(), transform.position) <= range){
            onDotDestroyedEvent.Raise();
            Destroy(gameObject);
        }
    }
}

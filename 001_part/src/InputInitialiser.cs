using UnityEngine;

public class InputInitialiser : MonoBehaviour
{
    [SerializeField]
    UnityEngine.InputSystem.PlayerInput playerInput;

    void Start()
    {
        //Do nothing just need to be alive in the right context.
    }
}

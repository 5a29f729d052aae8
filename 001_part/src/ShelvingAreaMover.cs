/*
 * Slides the shelving area between centre, left and right positions, one step per stick or
 * shoulder input. It recentres when a map event starts or when the camera moves to a position that
 * asks for it. Input is ignored while any blocker is held or the mode is not Default. Each move
 * tweens the local x, plays a sound and raises events; the static event fires only for moves
 * driven by input.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

public enum ShelvingPosition
{
    Centre,
    Left,
    Right
}

public class ShelvingAreaMover : MonoBehaviour
{
	[SerializeField] NamedTrigger trigger_UsedNavigation;

	public ShelvingPosition shelvingPosition { get; private set; } = ShelvingPosition.Centre;
	/// <summary>
	/// This is a counter, so separate blockers stack; each AddBlock needs a matching RemoveBlock.
	/// </summary>
	int movementBlockers = 0;
	float time = 0.5f;

	/// <summary>
	/// Local x offset of either side position, before any widening for an alcove.
	/// </summary>
	float edgePos = 13.2f;

	[SerializeField] AlcoveDisplayHandler alcoveDisplayHandler;

    public static event System.Action onMovedShelvesByInput;
    public event System.Action onMovedShelves;


	private void OnEnable() {
		InputManager.controls.Gameplay.MoveView.performed += OnReceivedInput;
		InputManager.controls.Gameplay.LeftShoulder.performed += LeftShoulderInput;
		InputManager.controls.Gameplay.RightShoulder.performed += RightShoulderInput;

		CameraMover.onMovedCamera += OnMovedCamera;
		MapEvent.onStartedMapEvent += OnStartedMapEvent;
	}
	
	private void OnDisable() {
		InputManager.controls.Gameplay.MoveView.performed -= OnReceivedInput;
		InputManager.controls.Gameplay.LeftShoulder.performed -= LeftShoulderInput;
		InputManager.controls.Gameplay.RightShoulder.performed -= RightShoulderInput;

		CameraMover.onMovedCamera -= OnMovedCamera;
		MapEvent.onStartedMapEvent -= OnStartedMapEvent;
	}

	public void AddBlock() {
		movementBlockers++;
	}

	public void RemoveBlock() {
		movementBlockers--;
	}

	void OnStartedMapEvent(Vector3 position) {
		MoveToCentre();
	}

	void OnMovedCamera(CameraPosition cameraPosition) {
		if (cameraPosition.recentreShelving) {
			MoveToCentre();
		}
	}

	/// <summary>
	/// From centre it goes to the left edge, from right it returns to centre, and from left it does
	/// nothing.
	/// </summary>
	public void MoveShelvesLeft() {
		if (shelvingPosition == ShelvingPosition.Centre) {
			if (alcoveDisplayHandler.alcoveIsActive) {
				// Alcoves wider than 480 push the edge further out. Width 680 gives 200 * 0.005 =
				// 1 extra unit, so x = -14.2.
				MoveTo(-edgePos - ((alcoveDisplayHandler.currentAlcove.width - 480) * 0.005f));
			} else {
                MoveTo(-edgePos);
            }
		} else if (shelvingPosition == ShelvingPosition.Right) {
            MoveTo(0);
		}
	}
	public void MoveShelvesRight() {
		if (shelvingPosition == ShelvingPosition.Centre) {
			if (alcoveDisplayHandler.alcoveIsActive) {
                MoveTo(edgePos + ((alcoveDisplayHandler.currentAlcove.width - 480) * 0.005f));
			} else {
                MoveTo(edgePos);
            }
		} else if (shelvingPosition == ShelvingPosition.Left) {
			MoveTo(0);
		}
    }

    /// <summary>
    /// The position is taken from the sign of xPos. Cancelling first stops any running tween on
    /// this object from fighting the new one.
    /// </summary>
    void MoveTo(float xPos, bool movedByInput = true) {
        if (xPos == 0) {
            shelvingPosition = ShelvingPosition.Centre;
        } else if (xPos > 0) {
            shelvingPosition = ShelvingPosition.Right;
        } else {
            shelvingPosition = ShelvingPosition.Left;
        }

        // Move on X
        LeanTween.cancel(gameObject);
        LeanTween.moveLocalX(gameObject, xPos, time).setEase(LeanTweenType.easeOutCubic);

        SoundManager.PlaySingleWithPitch(SoundManager.Instance.sfx.shelvesMove, 0.5f, 0.5f);

        if (movedByInput) {
            onMovedShelvesByInput?.Invoke();
        }

        onMovedShelves?.Invoke();
	}

	/// <summary>
	/// Only moves the transform; shelvingPosition keeps its previous value.
	/// </summary>
	void MoveToInstant(float xPos) {
		LeanTween.cancel(gameObject);
		Vector3 pos = transform.localPosition;
		pos.x = xPos;
		transform.localPosition = pos;
	}

    public void Update() {
    }

	bool CanMoveShelves() {
		if (movementBlockers > 0) return false;
		return ModeTracker.ModeIs(Mode.Default);
	}

	void LeftShoulderInput(InputAction.CallbackContext context) {
		if (CanMoveShelves()) {
			MoveShelvesRight();
		}
	}
	void RightShoulderInput(InputAction.CallbackContext context) {
		if (CanMoveShelves()) {
			MoveShelvesLeft();
		}
	}

    /// <summary>
    /// Negative x calls MoveShelvesRight and positive x calls MoveShelvesLeft, the same inversion
    /// as the shoulder buttons. The trigger is set whenever moving is allowed, even if no step
    /// happens.
    /// </summary>
    void OnReceivedInput(InputAction.CallbackContext context)
	{
		Vector2 input = context.ReadValue <Vector2>();
		if (input.x == 0) return;

        if (CanMoveShelves()) {
            if (input.x < 0) {
                MoveShelvesRight();
            } else if (input.x > 0) {
                MoveShelvesLeft();
            }

            trigger_UsedNavigation.Set();
        }
	}

	public void MoveToCentre() {
		MoveTo(0, false);
	}

	public void MoveToCentreInstant() {
		MoveToInstant(0);
	}
}

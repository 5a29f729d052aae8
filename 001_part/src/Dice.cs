/*
 * Physically rolled die that reports which face ends up on top. Roll throws it toward the
 * container, then WaitForRest polls until the rigidbody sleeps and CheckFace reads the top face by
 * raycasts, freezes the body and raises onDiceResultAchieved. A die that settles off the floor is
 * pushed again, with growing force, by Nudge and NudgeAfterSeconds. Clicking the button shown
 * after a result toggles holding, and a held die skips the throw and reports its stored face
 * straight away. Claim state drives LeanTween scale and colour tweens on the mesh, while a
 * separate canvas follows the die and turns with it.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Dice : MonoBehaviour
{
	[SerializeField]
	private TooltipData tooltip_Dice;

	[SerializeField]
	private Button button;

	[SerializeField]
	private GameObject highlight;

	[SerializeField]
	private Transform container;

	[SerializeField]
	private LayerMask floorLayer;

	[SerializeField]
	private LayerMask diceLayer;

	[SerializeField]
	private Transform canvasTransform;

	[SerializeField]
	private MeshRenderer meshRenderer;

    /// <summary>
    /// Edge length of the die; half of it plus a margin gives the length of every floor raycast.
    /// </summary>
    private float cubeSize = 1.6f;

	private Rigidbody rb;

	public int currentFaceIndex { get; private set; }

	/// <summary>
	/// Counts nudges since the last Roll and scales both nudge force and the delay before the next
	/// nudge.
	/// </summary>
	private int nudgeAttempts;

	public bool isClaimed { get; private set; }

	private Color currentBaseColour;
	/// <summary>
	/// Last colour tween value, where 1 means full base colour and 0 means black, so a new tween
	/// starts where the previous one stopped.
	/// </summary>
	private float currentColourLerpValue;

	private bool isHeld;

	public bool isRolling { get; private set; }

	public event Action<int> onDiceResultAchieved;
	public event Action onClicked;

	private Vector3 originalPosition;
	private Quaternion originalRotation;

	private float timeUntilVelocityCheck;

	private void Awake()
	{
		currentColourLerpValue = 1;

		// Per-die copy of the material, so colour changes on one die do not tint the others.
		meshRenderer.material = Instantiate(meshRenderer.material);

		rb = GetComponent<Rigidbody>();
        button.gameObject.SetActive(false);
		UpdateVisuals();

        // Detaching the canvas keeps it from tumbling with the die; Update copies only the
        // position and an in-plane rotation to it.
        canvasTransform.SetParent(transform.parent);
    }

    void OnEnable()
    {
        button.onClick.AddListener(OnClick);
    }

    void OnDisable()
    {
        button.onClick.RemoveListener(OnClick);
    }

	void Start()
	{
		// Pose restored by ResetToStartPosition.
		originalPosition = transform.localPosition;
		originalRotation = transform.rotation;
	}

	void OnCollisionEnter(Collision collision)
	{
		// A hit from another die with a moving body plays a quieter single click instead of the
		// impact sounds below.
		if (collision.collider.gameObject.CompareTag(gameObject.tag) == true)
		{
			if (collision.collider.attachedRigidbody != null && collision.collider.attachedRigidbody.isKinematic == false)
			{
				SoundManager.PlayRandom(SoundManager.Instance.sfx.diceHits_Singles, 0.5f);
				return;
			}
		}
		// Allow light hits from non-dice if dice is sufficiently high
		else if (collision.collider.gameObject.CompareTag("Floor") == false && transform.position.z < cubeSize + 1)
		{
			return;
		}

		// Volume grows with impact speed: 10 gives 0.5, while 4 gives 0.2 and is raised to the 0.3
		// floor; above 20 the large set plays at full volume.
		float impact = collision.relativeVelocity.magnitude;

		if (impact > 20)
		{
			SoundManager.PlayRandom(SoundManager.Instance.sfx.diceHits_Large, 1f);
		}
		else if (impact > 1)
		{
			SoundManager.PlayRandom(SoundManager.Instance.sfx.diceHits_Med, Mathf.Max(0.3f, impact * 1f / 20f));
		}
	}

	private bool atRest
	{
		get
		{
			return rb.IsSleeping();
		}
	}

	void Update()
	{
		canvasTransform.position = transform.position;

		// Zero Z rotation is usually in camera space
		Vector3 worldSpaceToCamSpace = transform.right;

		// When the local right axis points nearly along world z, its x,y projection is close to
		// zero, so the up axis supplies the angle instead.
		if (Mathf.Abs(Vector3.Dot(worldSpaceToCamSpace.normalized, Vector3.forward)) > 0.99f)
		{
			worldSpaceToCamSpace = transform.up;
		}
		Vector2 rightInCameraSpace = new Vector2(worldSpaceToCamSpace.x, worldSpaceToCamSpace.y).normalized;

		// Angle of the projected axis in the x,y plane, e.g. a projection of (0,1) gives 90
		// degrees.
		float angleRad = Mathf.Atan2(rightInCameraSpace.y, rightInCameraSpace.x);
		float angleDeg = angleRad * Mathf.Rad2Deg;

		canvasTransform.rotation = Quaternion.Euler(0f, 0f, angleDeg);

		// The floor lies toward +z, so an airborne die gets extra pull toward it, stronger while
		// moving away (negative z velocity) than while falling.
		if (IsOnFloor() == false)
		{
			if (rb.velocity.z > 0)
			{
				rb.AddForce(new Vector3(0, 0, 20000) * Time.deltaTime);
			}
			else if (rb.velocity.z < 0)
			{
				rb.AddForce(new Vector3(0, 0, 30000) * Time.deltaTime);
			}
		}
	}

	public void ResetToStartPosition()
	{
		transform.localPosition = originalPosition;
		transform.rotation = originalRotation;

		Unclaim();
		DisableHolding();
	}

	public void DisableHolding()
	{
		isHeld = false;
		button.gameObject.SetActive(false);
		UpdateVisuals();
	}

	public void Claim()
	{
		isClaimed = true;
		UpdateClaimHighlight();
	}

	public void Unclaim()
	{
		isClaimed = false;
		UpdateClaimHighlight();
	}

	private void UpdateClaimHighlight()
	{
		// Cancelling first stops older scale and colour tweens from fighting the new ones.
		LeanTween.cancel(meshRenderer.gameObject);

		if (isClaimed)
		{
			// A claimed die swells to 110 and back once, then pulses between full and 70 percent
			// colour until cancelled.
			LeanTween.scale(meshRenderer.gameObject, Vector3.one * 110, 0.3f).setEase(LeanTweenType.easeOutCubic).setLoopPingPong(1);
			LeanTween.value(meshRenderer.gameObject, 1, 0.7f, 0.5f).setLoopPingPong().setOnUpdate(OnUpdateColour);
		}
		else
		{
			LeanTween.scale(meshRenderer.gameObject, Vector3.one * 100, 0.2f);
			LeanTween.value(meshRenderer.gameObject, currentColourLerpValue, 1f, 0.5f).setOnUpdate(OnUpdateColour);
		}
	}

	private void OnUpdateColour(float val)
	{
		// Stored so later tweens start from the current shade.
		currentColourLerpValue = val;
		Color colour = Color.Lerp(Color.black, currentBaseColour, val);

		meshRenderer.material.SetColor("_BaseColor", colour);
	}

	public void BounceBadDice()
	{
		// Darken cancels all mesh tweens, so it must run before the bounce is added.
		Darken();
		LeanTween.scale(meshRenderer.gameObject, Vector3.one * 110, 0.3f).setEase(LeanTweenType.easeOutCubic).setLoopPingPong(1);
	}

	public void Darken()
	{
		LeanTween.cancel(meshRenderer.gameObject);
		LeanTween.value(meshRenderer.gameObject, currentColourLerpValue, 0.3f, 0.3f).setOnUpdate(OnUpdateColour);
	}

	public float GetZRotation()
	{
		// Reads the in-plane angle that Update last gave the canvas.
		return canvasTransform.eulerAngles.z;
	}

	public void Roll()
	{
		Unclaim();

		// Ends the coroutines of any earlier roll, so stale rest checks and nudges cannot fire.
		StopAllCoroutines();

        if (isHeld == false)
        {
			isRolling = true;
            rb.isKinematic = false;
            // Continuous detection keeps the fast thrown die from passing through colliders.
            rb.collisionDetectionMode = CollisionDetectionMode.Continuous;

            button.gameObject.SetActive(false);
            nudgeAttempts = 0;

            float side = 2000;
            float lowForce = 20000f;
            float highForce = 22000;

            float lowTorque = 300;
            float highTorque = 500;

            // Pull toward the container grows with distance, followed by a random sideways push, a
            // toss away from the floor along -z and random torque of 300 to 500 per axis with a
            // random sign.
            Vector3 toContainer = (container.position - transform.position) * 400;

            rb.AddForce(toContainer);
            rb.AddForce(UnityEngine.Random.Range(-side, side), UnityEngine.Random.Range(-side, side), -UnityEngine.Random.Range(lowForce, highForce));
            rb.AddTorque(UnityEngine.Random.Range(lowTorque, highTorque) * Utilities.RandomPlusOrMinusOne(), UnityEngine.Random.Range(lowTorque, highTorque) * Utilities.RandomPlusOrMinusOne(), UnityEngine.Random.Range(lowTorque, highTorque) * Utilities.RandomPlusOrMinusOne());
            StartCoroutine(WaitForRest());

            // First fallback nudge after three seconds if the die has not reached the floor.
            StartCoroutine(NudgeAfterSeconds(3));
        }
        else
        {
            // A held die does not move and reports its stored face immediately.
            onDiceResultAchieved?.Invoke(currentFaceIndex);
        }
	}

	private IEnumerator WaitForRest()
	{
		while (atRest == false)
		{
			yield return null;
		}

		CheckFace();
	}

	private void CheckFace()
	{
		// Dirty. Gets rid of issues where rolling multiple dice at once causes onDiceResultAchieved to be fired more than once.
		// A dice can end up resting whilst still rolling
		if (isRolling == false)
		{
			return;
		}

		if (IsOnFloor())
		{
			currentFaceIndex = GetFaceUpIndex();
			// Kinematic freezes the die, so later collisions cannot turn it onto another face.
			rb.isKinematic = true;
			rb.collisionDetectionMode = CollisionDetectionMode.ContinuousSpeculative;

			// Face index 0 never shows the hold button, so that face cannot be held.
			if (currentFaceIndex != 0)
			{
				button.gameObject.SetActive(true);
			}

			isRolling = false;
			// Stops pending nudges and velocity checks now that the result is final.
			StopAllCoroutines();

			onDiceResultAchieved?.Invoke(currentFaceIndex);
		}
		else
		{
			// Resting but not within reach of the floor, so push it again.
			Nudge();
		}
	}

	private void Nudge()
	{
		nudgeAttempts++;

		// Force scale rises with each attempt, so the third nudge uses 900.
		float multiplier = 300 * nudgeAttempts;

		Vector3 toContainer = (container.position - transform.position) * multiplier;
		rb.AddForce(toContainer);


        // Ray length is 0.8 + 0.48 = 1.28: close to the floor the die gets a small hop, farther
        // away a toss of 16000 to 18000 along -z.
        if (IsOnFloor(cubeSize * 0.3f) == true)
		{
			rb.AddForce(UnityEngine.Random.Range(-multiplier, multiplier), UnityEngine.Random.Range(-multiplier, multiplier), -multiplier * 2);
		}
		else
		{
			float lowForce = 16000;
			float highForce = 18000;

            rb.AddForce(UnityEngine.Random.Range(-multiplier, multiplier), UnityEngine.Random.Range(-multiplier, multiplier), -UnityEngine.Random.Range(lowForce, highForce));
        }

		// Each nudge schedules a stall check, another rest check and the next nudge after
		// nudgeAttempts seconds, so the delays grow 1, 2, 3 seconds.
		StartCoroutine(VelocityCheck(0.1f));
		StartCoroutine(WaitForRest());
		StartCoroutine(NudgeAfterSeconds(nudgeAttempts));
	}

	private IEnumerator VelocityCheck(float seconds)
	{
		yield return new WaitForSeconds(seconds);

		if (atRest)
		{
			yield break;
		}

		// Barely moving but not asleep: lift it 5 units away from the floor and give it a small
		// random sideways push.
		if (rb.velocity.magnitude < 0.5f)
		{
			Debug.Log("Dice velocity too small, teleport up in the air and try again");

			Vector3 newPos = rb.transform.position;
			newPos.z -= 5f;
			rb.transform.position = newPos;

			float randomVelocity = 100f;
			rb.AddForce(UnityEngine.Random.Range(-randomVelocity, randomVelocity), UnityEngine.Random.Range(-randomVelocity, randomVelocity), 0);
		}
	}

	private IEnumerator NudgeAfterSeconds(float seconds)
	{
		yield return new WaitForSeconds(seconds);

		// A die still moving near the floor, or moving fast anywhere, gets two more seconds to
		// settle before the floor check.
		if (atRest == false)
		{
			// Allow time to land on floor if nudge occurs when above the floor
			if (IsOnFloor(0.3f) || rb.velocity.magnitude >= 1)
			{
				yield return new WaitForSeconds(2);
			}
		}

		// A die already on the floor is left to WaitForRest.
		if (IsOnFloor() == false)
		{
			Nudge();
		}
	}

	private int GetFaceUpIndex()
	{
		// Opposite axes sit in pairs (0,1), (2,3), (4,5); the axis whose ray hits the floor marks
		// the bottom face, and its partner is returned as the top. E.g. -up hitting the floor at
		// index 2 gives 3. Returns -1 if no ray reaches the floor.
		Vector3[] checkVectors = new Vector3[]
		{
			-transform.right,
			transform.right,
			-transform.up,
			transform.up,
			-transform.forward,
			transform.forward,
		};

		for (int i = 0; i < checkVectors.Length; i++)
		{
			bool isUp = RaycastIsHittingFloor(checkVectors[i]);

			if (isUp)
			{
				int ret;

				if (i.IsEven())
				{
					ret = i + 1;
				}
				else
				{
					ret = i - 1;
				}

				return ret;
			}
		}

		return -1;
	}


	private bool IsOnFloor(float marginForError = 0.1f)
	{
		// Default ray length is 0.8 + 0.1 = 0.9 along +z, the floor direction.
		return RaycastIsHittingFloor(Vector3.forward, marginForError);
	}

	private bool RaycastIsHittingFloor(Vector3 direction, float marginForError = 0.1f)
	{
		return Physics.Raycast(transform.position, direction, cubeSize * 0.5f + marginForError, floorLayer);
	}

	void OnClick()
	{
        isHeld = !isHeld;
        UpdateVisuals();

        // Using a die marks its tooltip as done.
        TooltipHandler.onTooltipDone?.Invoke(tooltip_Dice);

        if (isHeld)
		{
			SoundManager.PlaySingle(SoundManager.Instance.sfx.lockDice, 1f);
		}
		else
		{
			SoundManager.PlaySingle(SoundManager.Instance.sfx.unlockDice, 1f);
		}

		onClicked?.Invoke();
    }

	private void UpdateVisuals()
	{
		highlight.SetActive(isHeld);

		// A held die uses a tinted base colour, which later colour tweens also blend toward from
		// black.
		currentBaseColour = Color.white;
		
		if (isHeld == true)
		{
			currentBaseColour = new Color32(255, 250, 195, 255);
		}

		meshRenderer.material.SetColor("_BaseColor", currentBaseColour);
    }
}

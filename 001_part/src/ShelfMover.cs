/*
 * After delay seconds, shrinks the object to 0.9 scale while raising it 60 local units over half a
 * second. It then slides the object 2000 units left or right with a cubic ease-in.
 */
using UnityEngine;

public class ShelfMover : MonoBehaviour
{
	public bool moveLeft = true;
	public float delay = 1f;

	// Use this for initialization
	void Start ()
	{
		LeanTween.delayedCall(delay, MoveOut);
	}

	void MoveOut()
	{
		float time = 0.5f;
		float delay = 0.9f;

		Vector3 toScale = Vector3.one * delay;
		float toPosY = transform.localPosition.y + 60;

		LeanTween.scale(gameObject, toScale, time);
		LeanTween.moveLocalY(gameObject, toPosY, time);

		LeanTween.delayedCall(time, MoveOutPart2);
	}
	
	void MoveOutPart2()
	{
		float time = 0.5f;

		int dir = moveLeft ? -1 : 1;

		float toPosX = transform.localPosition.x + (2000 * dir);
		LeanTween.moveLocalX(gameObject, toPosX, time).setEaseInCubic();
	}
}

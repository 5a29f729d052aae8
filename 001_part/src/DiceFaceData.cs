/*
 * Asset of die face sprites; GetFace returns anyFace for any index beyond the last sprite.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Dice")]
public class DiceFaceData : ScriptableObject
{
	public Sprite[] faces;
	public Sprite anyFace;

	public int GetRandom()
	{
		return UnityEngine.Random.Range(0, faces.Length);
	}

	public Sprite GetFace(int diceFace)
	{
		if (diceFace > faces.Length - 1)
		{
			return anyFace;
		}

		return faces[diceFace];
	}
}

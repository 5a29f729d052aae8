/*
 * A proximity detector that carries three HDR colours set in the inspector and returns each
 * unchanged through its own getter.
 */
using UnityEngine;

public class CandleFlameInfluencer : ProximityDetector
{
	[SerializeField]
	[ColorUsage(true, true)]
	private Color colour;

	[SerializeField]
	[ColorUsage(true, true)]
	private Color colour2;

	[SerializeField]
	[ColorUsage(true, true)]
	private Color lightColour;

	public Color GetColourInfluence()
	{
		return colour;
	}

	public Color GetColourInfluence2()
	{
		return colour2;
	}

	public Color GetLightColourInfluence()
	{
		return lightColour;
	}
}

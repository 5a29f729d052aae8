/*
 * On first enable, gives a UI graphic its own copy of its material and records two default
 * colours; later calls set shader properties on that copy.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShaderPropertySetter : MonoBehaviour
{
	MaskableGraphic img;
  public Color defaultColour { get; private set; }
  public Color defaultColour2 { get; private set; }

	void OnEnable()
	{
		if (img == null)
		{
			img = GetComponent<MaskableGraphic>();
			img.material = Instantiate(img.material);
			defaultColour = img.material.GetColor("_Colour");
      defaultColour2 = img.material.GetColor("_Colour2");
		}
	}

	public void SetFloatValue(string propertyName, float val)
	{
		// Calls made before the first OnEnable do nothing.
		if (img == null) return;
		img.material.SetFloat(propertyName, val);
	}

	public void SetColourValue(string propertyName, Color color)
	{
		if (img == null) return;
		img.material.SetColor(propertyName, color);
	}
}

/*
 * Puts the text into an entry and shows the sketch at its native size, or hides the image when no
 * sprite is given.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EndingEntry_Text : MonoBehaviour
{
	public void Init(string txt, Sprite img)
	{
		this.text_Entry.text = txt;
		if (img != null)
		{
			this.image_Sketch.sprite = img;
			this.image_Sketch.SetNativeSize();
			return;
		}
		this.image_Sketch.gameObject.SetActive(false);
	}

	public Image image_Sketch;

	public TextMeshProUGUI text_Entry;
}

/*
 * Copies the given string into the title entry's text.
 */
using TMPro;
using UnityEngine;

public class EndingEntry_Title : MonoBehaviour
{
	public void Init(string txt)
	{
		this.text_Title.text = txt;
	}

	public TextMeshProUGUI text_Title;
}

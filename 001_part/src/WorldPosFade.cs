/*
 * Fades each line of a TextMeshPro text by its world height. The alpha grows with how far the
 * line's first character sits above yThreshold, scaled by gradientScale, and is applied through
 * rich-text color tags. The fade is recomputed only when the text moves vertically.
 */
using TMPro;
using UnityEngine;

public class WorldPosFade : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI textObject;

	[SerializeField]
	private float yThreshold;

	[SerializeField]
	private float gradientScale = 1f;

	private TMP_TextInfo textInfo;

	private Color originalColor;

	private string originalText;

	private float prevWorldY;

	private void Start()
	{
		originalText = textObject.text;
		// Layout is computed once from the untagged text and reused on every later move.
		textInfo = textObject.GetTextInfo(originalText);
		originalColor = textObject.color;
		prevWorldY = textObject.transform.position.y;
	}

	private void Update()
	{
		float y = textObject.transform.position.y;
		if (Mathf.Approximately(prevWorldY, y))
		{
			return;
		}
		// Rebuilding from originalText each time keeps tags from accumulating.
		string text = originalText;
		for (int i = 0; i < textInfo.lineInfo.Length; i++)
		{
			TMP_LineInfo lineInfo = textInfo.lineInfo[i];
			float a = Mathf.Clamp01((textObject.transform.TransformPoint(textInfo.characterInfo[lineInfo.firstCharacterIndex].bottomLeft).y - yThreshold) * gradientScale);
			originalColor.a = a;
			if (lineInfo.characterCount > 0)
			{
				string lineText = originalText.Substring(lineInfo.firstCharacterIndex, lineInfo.characterCount);
				text = text.Replace(lineText, "<color=#" + ColorUtility.ToHtmlStringRGBA(originalColor) + ">" + lineText + "</color>");
			}
		}
		textObject.text = text;
		prevWorldY = y;
	}
}

using TMPro;
using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000318 RID: 792
public class EndingEntry_Text : MonoBehaviour
{
	// Token: 0x06001D86 RID: 7558 RVA: 0x000D8ABA File Offset: 0x000D6CBA
	public void Init(string txt, Sprite img)
	{
		this.text_Entry.text = txt;
		// With no sketch the image is hidden instead of showing an empty or stale sprite.
		if (img != null)
		{
			this.image_Sketch.sprite = img;
			this.image_Sketch.SetNativeSize();
			return;
		}
		this.image_Sketch.gameObject.SetActive(false);
	}

	// Token: 0x04001AA7 RID: 6823
	public Image image_Sketch;

	// Token: 0x04001AA8 RID: 6824
	public TextMeshProUGUI text_Entry;
}

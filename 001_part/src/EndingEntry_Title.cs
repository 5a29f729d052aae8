using TMPro;
using UnityEngine;

// Token: 0x02000319 RID: 793
public class EndingEntry_Title : MonoBehaviour
{
	// Token: 0x06001D88 RID: 7560 RVA: 0x000D8AE2 File Offset: 0x000D6CE2
	public void Init(string txt)
	{
		// Title entries carry only text; timing is handled by EndingHandler.
		this.text_Title.text = txt;
	}

	// Token: 0x04001AA9 RID: 6825
	public TextMeshProUGUI text_Title;
}

using UnityEngine;

// Token: 0x0200037B RID: 891
public class EventOutcome : MonoBehaviour
{
}

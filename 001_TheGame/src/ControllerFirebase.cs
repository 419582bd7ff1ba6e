using UnityEngine;

// Token: 0x02000013 RID: 19
public class ControllerFirebase : MonoBehaviour
{
	// Token: 0x06000047 RID: 71 RVA: 0x005411E4 File Offset: 0x005411E4
	private void Awake()
	{
	}

	// Token: 0x06000048 RID: 72 RVA: 0x0054154C File Offset: 0x0054154C
	private void OnImpressionTrackedEvent(IronSourceImpressionData impressionData)
	{
	}

	// Token: 0x040000BE RID: 190
	public static ControllerFirebase Instance;
}

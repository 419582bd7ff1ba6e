using UnityEngine;

// Token: 0x0200000C RID: 12
public class ElephantSDKExample : MonoBehaviour
{
	// Token: 0x0600001C RID: 28 RVA: 0x00E8A84C File Offset: 0x00E8A84C
	private void Start()
	{
	}

	// Token: 0x0600001D RID: 29 RVA: 0x00E8A858 File Offset: 0x00E8A858
	private void LoadLevel(int level)
	{
	}

	// Token: 0x0600001E RID: 30 RVA: 0x00E8ABE4 File Offset: 0x00E8ABE4
	private void CompleteLevel()
	{
	}

	// Token: 0x0600001F RID: 31 RVA: 0x00E8AC70 File Offset: 0x00E8AC70
	private void FailLevel()
	{
	}

	// Token: 0x06000020 RID: 32 RVA: 0x00E8ACF8 File Offset: 0x00E8ACF8
	private void Update()
	{
	}

	// Token: 0x040000A3 RID: 163
	public GameObject[] objects;

	// Token: 0x040000A4 RID: 164
	private int currentLevel;
}

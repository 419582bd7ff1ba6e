using UnityEngine.EventSystems;
using UnityEngine;

// Token: 0x0200000F RID: 15
public class ToggleButton : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler
{
	// Token: 0x06000025 RID: 37 RVA: 0x0041FBFC File Offset: 0x0041FBFC
	public void Start()
	{
	}

	// Token: 0x06000026 RID: 38 RVA: 0x0041FC9C File Offset: 0x0041FC9C
	public void OnBeginDrag(PointerEventData eventData)
	{
	}

	// Token: 0x06000027 RID: 39 RVA: 0x0041FCCC File Offset: 0x0041FCCC
	public void OnDrag(PointerEventData eventData)
	{
	}

	// Token: 0x040000AD RID: 173
	private ToggleController toggle;
}

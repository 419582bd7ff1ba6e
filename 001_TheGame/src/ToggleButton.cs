using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>A toggle switch turned by dragging: a drag to the right turns it on, to the left off.</summary>
// Token: 0x0200000F RID: 15
public class ToggleButton : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler
{
	// Token: 0x06000025 RID: 37 RVA: 0x0041FBFC File Offset: 0x0041FBFC
	public void Start()
	{
		toggle = GetComponent<ToggleController>();
	}

	// Token: 0x06000026 RID: 38 RVA: 0x0041FC9C File Offset: 0x0041FC9C
	public void OnBeginDrag(PointerEventData eventData)
	{
		OnDrag(eventData);
	}

	// Token: 0x06000027 RID: 39 RVA: 0x0041FCCC File Offset: 0x0041FCCC
	public void OnDrag(PointerEventData eventData)
	{
		if (eventData.delta.x != 0f)
			toggle.Toggle(eventData.delta.x > 0f);
	}

	// Token: 0x040000AD RID: 173
	private ToggleController toggle;
}

/// <summary>The state of a toggle switch; its handle sits at the on or off end.</summary>
public class ToggleController : MonoBehaviour
{
	public bool isOn;
	public RectTransform handle;
	public Vector2 offPosition, onPosition;

	public void Toggle(bool on)
	{
		isOn = on;
		if (handle != null) handle.anchoredPosition = on ? onPosition : offPosition;
	}
}

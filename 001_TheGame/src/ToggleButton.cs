using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>A toggle switch turned by dragging: a drag to the right turns it on, to the left off.</summary>
public class ToggleButton : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler
{
	public void Start()
	{
		toggle = GetComponent<ToggleController>();
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		OnDrag(eventData);
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (eventData.delta.x != 0f)
			toggle.Toggle(eventData.delta.x > 0f);
	}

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

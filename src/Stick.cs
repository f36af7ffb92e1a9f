using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The joystick's knob (controller 3): its localPosition is the pointer's offset from the joystick's
/// centre as a fraction of radius, kept within the unit circle. CarDriver steers by its x.
/// </summary>
public class Stick : MonoBehaviour, IDragHandler, IPointerUpHandler {
	public float radius = 100;

	public void OnDrag (PointerEventData eventData) {
		Vector2 d = eventData.position - new Vector2 (transform.parent.position.x, transform.parent.position.y);
		Vector3 offset = new Vector3 (d.x / radius, d.y / radius, 0);
		if (offset.magnitude > 1)
			offset = offset * (1 / offset.magnitude);
		transform.localPosition = offset;
	}

	public void OnPointerUp (PointerEventData eventData) {
		transform.localPosition = Vector3.zero;
	}
}

using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The steering wheel of controller 0. Its position is its centre in screen points.
/// </summary>
public class SteeringWheel : MonoBehaviour, IDragHandler, IPointerUpHandler {

	public void OnDrag (PointerEventData eventData) {
		// The pointer's angle from straight up around the centre, negative to the left, at most 30
		// degrees each way.
		Vector2 d = eventData.position - new Vector2 (transform.position.x, transform.position.y);
		float angle = Mathf.Clamp (Mathf.Atan2 (d.x, d.y) * Mathf.Rad2Deg, -30, 30);
		transform.localRotation = Quaternion.Euler (0, 0, -angle);
		CarDriver car = Car ();
		car.currentsteer = angle;
		car.leftCheck = angle < 0;
		car.rightCheck = angle > 0;
	}

	public void OnPointerUp (PointerEventData eventData) {
		transform.localRotation = Quaternion.identity;
		CarDriver car = Car ();
		car.leftCheck = false;
		car.rightCheck = false;
	}

	CarDriver Car () {
		return GameObject.Find ("MainCamera").GetComponent<PlayArea> ().UserCar[PlayerPrefs.GetInt ("MyCar")].GetComponent<CarDriver> ();
	}
}

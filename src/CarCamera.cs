using UnityEngine;

/// <summary>
/// Chase camera beside PlayArea: PlayArea sets distance and height for the chosen view.
/// </summary>
public class CarCamera : MonoBehaviour {
	public float distance;
	public float height;

	void LateUpdate () {
		// Stands distance behind and height above the chosen bus, looking at it.
		Transform car = GetComponent<PlayArea> ().UserCar[PlayerPrefs.GetInt ("MyCar")].transform;
		transform.position = car.position - car.forward * distance + Vector3.up * height;
		transform.LookAt (car);
	}
}

/*
 * Orbits Target at 20 degrees per second around the world up axis while always facing it.
 */
using UnityEngine;

public class CamCam : MonoBehaviour {
	public GameObject Target;

	void Update () {
		transform.RotateAround (Target.transform.position, Vector3.up, 20 * Time.deltaTime);
		transform.LookAt (Target.transform);
	}
}

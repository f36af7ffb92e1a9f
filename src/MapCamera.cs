/*
 * Places this map camera 25 units above the selected car, looking straight down, and resizes its
 * viewport every frame.
 */
using UnityEngine;

public class MapCamera : MonoBehaviour {
	public Camera MapCam;
	public float MYX;
	public float MyWidth;
	public float XX;
	public float YY;
	public Transform[] UserCar;

	void Awake(){
		int a=PlayerPrefs.GetInt("MyCar");
		transform.parent = UserCar[a].transform;
		transform.localPosition = new Vector3(0, 25, 0);
		transform.localRotation = Quaternion.Euler(90, 0, 0);
		}

	void Update(){
		// Scaling the height by the aspect ratio keeps the viewport square in pixels.
		float h=Screen.width*MyWidth/Screen.height;
		MapCam.rect=new Rect(XX,YY,MyWidth,h);
		}
	}

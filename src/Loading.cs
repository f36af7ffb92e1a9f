/*
 * Opens ChooseCar when the PlayAreaScene preference is 0 or missing, and PlayArea when it is 1;
 * other values load nothing.
 */
using UnityEngine;

public class Loading : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt("PlayAreaScene") == 0)
			Application.LoadLevel ("ChooseCar");
		else if (PlayerPrefs.GetInt("PlayAreaScene") == 1)
			Application.LoadLevel ("PlayArea");
	}

}

/*
 * While show is true, each frame turns this object to face the first object tagged CheckPoint, or
 * failing that CharacterPoint, then FinishPoint; with none found it keeps its last facing.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	public bool show = true;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if (show) {
			GameObject pointTo = GameObject.FindGameObjectWithTag ("CheckPoint");
			GameObject CpointTo = GameObject.FindGameObjectWithTag ("CharacterPoint");
			GameObject FpointTo = GameObject.FindGameObjectWithTag ("FinishPoint");
			if (pointTo) {
				transform.LookAt (pointTo.transform);
			} else if (CpointTo) {
				transform.LookAt (CpointTo.transform);
			} else if (FpointTo) {
				transform.LookAt (FpointTo.transform);
			}
		}
	}
}

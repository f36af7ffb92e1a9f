/*
 * Drives a computer car around a loop of waypoints. Each frame, Update steers the front wheels
 * toward the current waypoint and moves on to the next one when the car is close. RunJeep then
 * applies rear-wheel torque or braking against a speed cap that GetSteer keeps changing. Start
 * stores the starting pose, reads the waypoints and starts a coroutine. Every 15 seconds that
 * coroutine restores the pose if the car has not moved since the last check and UserCarTrigger is
 * set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AICar : MonoBehaviour {
	
	public float speed;
	public float SpeedDistance;
	public float ObjDistance;
	private float currentSpeed1;
	private float currentSpeed;
	public float maxTroque = 20f;
	public float topSpeed = 10f;
	private float decellarationSpeed = 30f;
	private float maxsteer = 50f;
	public Vector3 centerofMass1;
	public Rigidbody MyCarRB;
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;
	public WheelCollider RearRightWheel;
	private float ResetTime = 15f;
	List<Transform> path;
	public Transform pathGroup;
	public bool run = true;
	public int curentObj;
	public bool UserCarTrigger= true;
	private Vector3 MyLastPosition;
	private Vector3 MyStartPosition;
	private Quaternion MyStartRotation;

	void Start () {

		MyCarRB.centerOfMass = centerofMass1;

		MyStartPosition = transform.position;
		MyStartRotation = transform.rotation;
		MyLastPosition = transform.position;
		StartCoroutine("AccidentCheck");
		
		GetPath();
		
	}
	void Update () {
		GetSteer ();

		if (run) {
			RunJeep();	
		}
	}
	private void  GetPath ()
	{
		// GetComponentsInChildren also returns pathGroup itself and every nested child, in
		// hierarchy order; dropping the root leaves just the waypoints in that order.
		Transform[] path_objs = pathGroup.GetComponentsInChildren<Transform>();
		path = new List<Transform>();
		foreach (Transform path_obj in path_objs)
		{
			if (path_obj != pathGroup)
				path.Add(path_obj);
		}
	}
	
	private void GetSteer() {
		// The target is flattened to the car's own height, so x / magnitude is the sine of the
		// horizontal bearing: a waypoint 3 to the right and 4 ahead gives 50 * 0.6 = 30 degrees.
		Vector3 relative = transform.InverseTransformPoint(path[curentObj].position.x,transform.position.y, path[curentObj].position.z);
		float newsteer = maxsteer * (relative.x / relative.magnitude);
		
		FrontLeftWheel.steerAngle = newsteer;
		FrontRightWheel.steerAngle = newsteer;
		
		if (relative.magnitude <= ObjDistance)
			curentObj++;

		if (curentObj >= path.Count)//when it reach at the last path object then u change curent object number to 0 agin .
			curentObj = 0;


		// This overwrites the public topSpeed on every frame, so its inspector value is replaced
		// by 5 or 7 km/h.
		if (relative.magnitude <= SpeedDistance)//torn it to slow speed when car near from path object (when u remove it cars with be faster)
			topSpeed = 5f;
		else
			topSpeed = 7f;
    }
	
	private void RunJeep() {


		
		speed = GetComponent<Rigidbody>().velocity.magnitude*3.6f;
		
		
		
		if (speed <= topSpeed) {
			RearLeftWheel.motorTorque =  maxTroque; 
			RearRightWheel.motorTorque =  maxTroque; 
			RearLeftWheel.brakeTorque = 0;
			RearRightWheel.brakeTorque = 0;
		} else {
			RearLeftWheel.motorTorque = -1;
			RearRightWheel.motorTorque =  -1;
			RearLeftWheel.brakeTorque = decellarationSpeed;
			RearRightWheel.brakeTorque = decellarationSpeed;
		}
		
	}

	public void ResetMe()
	{
		transform.position = MyStartPosition;
		transform.rotation = MyStartRotation;
		curentObj = 0;
	}

	IEnumerator AccidentCheck()
	{
		while(true)
		{
			yield return new WaitForSeconds(ResetTime);
			// Unity's Vector3 == allows only a tiny tolerance, so any real movement during the 15
			// seconds skips the reset.
			if(MyLastPosition == transform.position  && UserCarTrigger)
			{
				ResetMe();
			}
			MyLastPosition = transform.position;
		}
	}
}

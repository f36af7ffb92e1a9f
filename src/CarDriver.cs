/*
 * Controls the player's car. Update runs moveCar, which turns touch flags or arrow keys into
 * torque and brake values on all four wheels and then steers by the mode stored in the Controller
 * preference. It also runs wheelPossision, which moves the visible wheel meshes onto the ground.
 * The public touch methods only set flags that moveCar reads on its next call. Trigger and
 * collision callbacks report parking, checkpoints and crashes to the PlayArea component on the
 * object named MainCamera, and ResetCar uses the reset points gathered in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CarDriver : MonoBehaviour
{
	
	public Transform ResetPoint;
	public List<Transform> path;
	Transform[] path_objs;
	public Transform closestTransform ;
	public Transform stick ;
	WheelHit WheelHitRL;
	WheelHit WheelHitRR ;
	WheelHit WheelHitFL ;
	WheelHit WheelHitFR ;
	public bool hited = false;
	public bool leftCheckB;
	public bool rightCheckB;

	public float speed;

	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider RearLeftWheel;
	public WheelCollider RearRightWheel;
	public bool leftCheck;
	public bool rightCheck;
	bool forCheck;
	bool revCheck;
	public float currentSpeed;
	public float currentsteer;
	public float speedFactor;
	public Vector3 centerofMass1;
	public Rigidbody rb;
	int r2;
	float stickX;
	public Transform FL;
	public Transform RL;
	public Transform FR;
	public Transform RR;
	public bool reverse;
	bool brake;
	public float maxTroque = 300f, revMaxTroque = 150f;
	public int  topSpeed = 300;
	public float decellarationSpeed = 30;
	private float currentsteer1 = 0.02f;
	
	public float brakeValue = 50;
	private float lowspeedSteer = 30;
	private float highspeedsteer = 5;
	public float tiltangle = 50;
	// Use this for initialization
	
	void Awake ()
	{
		
	}
	void Start ()
	{
		GetComponent<Rigidbody>().centerOfMass = centerofMass1;
		
		rb = GetComponent<Rigidbody> ();
		
		
		// path_objs keeps ResetPoint itself at index 0, since GetComponentsInChildren returns the
		// root first, while path leaves it out; ResetCar depends on both lists.
		path_objs = ResetPoint.GetComponentsInChildren<Transform>();
		 path = new List<Transform>();
		foreach (Transform path_obj in path_objs)
		{
			if (path_obj != ResetPoint)
			{
				path_objs = ResetPoint.GetComponentsInChildren<Transform>();
				path.Add(path_obj);
			}
		}
		
		
		
	}

	void Update ()
	{
		
		
		moveCar ();
		wheelPossision();
		
		
		int controller = PlayerPrefs.GetInt ("Controller");
		if (controller == 3) {
			
			// moveCar has already run this frame, so the stick position read here steers the car
			// on the next frame.
			stickX = stick.localPosition.x;
		}
	}
	public void wheelPossision()
	{
		RaycastHit hit;
		Vector3 position;
		// The ray runs down the wheel's local up for radius plus suspension travel. On a hit the
		// mesh centre sits one radius above the hit point: with radius 0.4 and ground 0.5 below,
		// the centre lands 0.1 below the collider. On a miss the wheel hangs at full suspension
		// extension.
		if (Physics.Raycast (FrontLeftWheel.transform.position, -FrontLeftWheel.transform.up, out hit,
		                     FrontLeftWheel.radius + FrontLeftWheel.suspensionDistance)) {
			position = hit.point + FrontLeftWheel.transform.up * FrontLeftWheel.radius;
		} else
			position = FrontLeftWheel.transform.position - FrontLeftWheel.transform.up * FrontLeftWheel.suspensionDistance;
		FL.transform.position = position;
		
		
		if (Physics.Raycast (RearLeftWheel.transform.position, -RearLeftWheel.transform.up, out hit,
		                     RearLeftWheel.radius + RearLeftWheel.suspensionDistance)) {
			position = hit.point + RearLeftWheel.transform.up * RearLeftWheel.radius;
		} else
			position = RearLeftWheel.transform.position - RearLeftWheel.transform.up * RearLeftWheel.suspensionDistance;
		RL.transform.position = position;
		
		
		if (Physics.Raycast (FrontRightWheel.transform.position, -FrontRightWheel.transform.up, out hit,
		                     FrontRightWheel.radius + FrontRightWheel.suspensionDistance)) {
			position = hit.point + FrontRightWheel.transform.up * FrontRightWheel.radius;
		} else
			position = FrontRightWheel.transform.position - FrontRightWheel.transform.up * FrontRightWheel.suspensionDistance;
		FR.transform.position = position;
		
		if (Physics.Raycast (RearRightWheel.transform.position, -RearRightWheel.transform.up, out hit,
		                     RearRightWheel.radius + RearRightWheel.suspensionDistance)) {
			position = hit.point + RearRightWheel.transform.up * RearRightWheel.radius;
		} else
			position = RearRightWheel.transform.position - RearRightWheel.transform.up * RearRightWheel.suspensionDistance;
		RR.transform.position = position;
	}

	public void moveCar ()
	{
		// speed has not been recomputed yet, so the sound gets the value from the previous call,
		// truncated to an int.
		GameObject forSound = GameObject.Find ("forSound");
		BGSound bgSound = forSound.GetComponent<BGSound> ();
		bgSound.CurentSpeed = (int)this.speed;

		if (forCheck || Input.GetKey ("up")) {
			speedFactor = GetComponent<Rigidbody>().velocity.magnitude/(topSpeed );
			speedFactor *= 3.2f;
			// Wheel speed is derived from rpm and has the same sign: radius 0.5 and 100 rpm give 6
			// * 0.5 * 100 * 60 / 1000 = 18. After rounding, anything between -0.5 and 0.5 counts
			// as 0.
			currentSpeed = (6f * RearLeftWheel.radius * RearLeftWheel.rpm * 60)/(1000) ;
			currentSpeed = Mathf.Round ( currentSpeed);
			speed = GetComponent<Rigidbody>().velocity.magnitude*3.6f;
			if (speed <= topSpeed) {
				// Pressing forward while the wheels still roll backward brakes all four wheels
				// instead of driving; motorTorque keeps whatever it was last set to.
				if (currentSpeed < 0) {
					RearLeftWheel.brakeTorque = brakeValue;
					RearRightWheel.brakeTorque = brakeValue;
					FrontLeftWheel.brakeTorque = brakeValue;
					FrontRightWheel.brakeTorque = brakeValue;
				} else {
					RearLeftWheel.brakeTorque = 0;
					RearRightWheel.brakeTorque = 0;
					FrontLeftWheel.brakeTorque = 0;
					FrontRightWheel.brakeTorque = 0;
					RearLeftWheel.motorTorque = maxTroque;
					RearRightWheel.motorTorque = maxTroque;
					FrontLeftWheel.motorTorque = maxTroque;
					FrontRightWheel.motorTorque = maxTroque;
					// Besides the wheel torque, a direct force of maxTroque pushes the body along
					// its local x axis.
					rb.AddForce (transform.right * maxTroque);
				}
			} else {
				// speed is in km/h (m/s times 3.6). Above topSpeed the motors are cut and every
				// wheel brakes with decellarationSpeed until the car drops back under the limit.
				RearLeftWheel.motorTorque = 0;
				RearRightWheel.motorTorque = 0;
				FrontLeftWheel.motorTorque = 0;
				FrontRightWheel.motorTorque = 0;
				RearLeftWheel.brakeTorque = decellarationSpeed;
				RearRightWheel.brakeTorque = decellarationSpeed;
				FrontLeftWheel.brakeTorque = decellarationSpeed;
				FrontRightWheel.brakeTorque = decellarationSpeed;
			}
			
		} else if (revCheck || Input.GetKey ("down")) {
			
			currentSpeed = (6f * RearLeftWheel.radius * RearLeftWheel.rpm * 60)/(1000) ;
			currentSpeed = Mathf.Round ( currentSpeed);
			speed = GetComponent<Rigidbody>().velocity.magnitude*3.6f;
			if (speed <= topSpeed) {
				// This mirrors the forward case: reverse input while the wheels still turn forward
				// brakes first, and reverse drive uses revMaxTroque with its sign flipped.
				if (currentSpeed > 0) {
					RearLeftWheel.brakeTorque = brakeValue;
					RearRightWheel.brakeTorque = brakeValue;
					FrontLeftWheel.brakeTorque = brakeValue;
					FrontRightWheel.brakeTorque = brakeValue;
				} else {
					RearLeftWheel.brakeTorque = 0;
					RearRightWheel.brakeTorque = 0;
					FrontLeftWheel.brakeTorque = 0;
					FrontRightWheel.brakeTorque = 0;
					RearLeftWheel.motorTorque = revMaxTroque * -1;
					RearRightWheel.motorTorque = revMaxTroque * -1;
					FrontLeftWheel.motorTorque = revMaxTroque * -1;
					FrontRightWheel.motorTorque = revMaxTroque * -1;
					rb.AddForce (transform.right * (revMaxTroque * -1));
				}
			} else {
				RearLeftWheel.motorTorque = 0;
				RearRightWheel.motorTorque = 0;
				FrontLeftWheel.motorTorque = 0;
				FrontRightWheel.motorTorque = 0;
				RearLeftWheel.brakeTorque = decellarationSpeed;
				RearRightWheel.brakeTorque = decellarationSpeed;
				FrontLeftWheel.brakeTorque = decellarationSpeed;
				FrontRightWheel.brakeTorque = decellarationSpeed;
			}
			
		} else {
			// With no throttle input the car coasts with a fixed brake torque of 20 on each wheel.
			speed = GetComponent<Rigidbody>().velocity.magnitude*3.6f;
			
			RearLeftWheel.motorTorque = 0;
			RearRightWheel.motorTorque = 0;
			FrontLeftWheel.motorTorque = 0;
			FrontRightWheel.motorTorque = 0;
			RearLeftWheel.brakeTorque = 20;
			RearRightWheel.brakeTorque = 20;
			FrontLeftWheel.brakeTorque = 20;
			FrontRightWheel.brakeTorque = 20;
		}
		
		int controller = PlayerPrefs.GetInt ("Controller");

		if (controller == 2) {
			
			if (leftCheckB || Input.GetKey ("left")) {
				// Steering narrows with speed: speedFactor = velocity / topSpeed * 2.8 feeds a
				// clamped lerp from 30 to 5 degrees. At 50 m/s with topSpeed 300, t is 0.467 and
				// the angle is about 18.3; from about 107 m/s it stays at 5. Left steers negative
				// and right positive.
				speedFactor = GetComponent<Rigidbody>().velocity.magnitude/(topSpeed );
				speedFactor *= 2.8f;
				currentsteer = Mathf.Lerp (lowspeedSteer, highspeedsteer, speedFactor);
				FrontLeftWheel.steerAngle = currentsteer* -1f;
				FrontRightWheel.steerAngle = currentsteer * -1f;
			} else if (rightCheckB || Input.GetKey ("right")) {
				speedFactor = GetComponent<Rigidbody>().velocity.magnitude/(topSpeed );
				speedFactor *= 2.8f;
				currentsteer = Mathf.Lerp (lowspeedSteer, highspeedsteer, speedFactor);
				
				FrontLeftWheel.steerAngle = currentsteer * 1f;
				FrontRightWheel.steerAngle = currentsteer * 1f;
				
			} else {
				FrontLeftWheel.steerAngle = 0;
				FrontRightWheel.steerAngle = 0;
				
			}
			
		} else if (controller == 1) {
			float xAxis1 = Input.acceleration.x;
			// The angle applied here is the one computed on the previous call; the tilt read now,
			// such as 0.3 * 50 = 15 degrees, takes effect on the next frame.
			FrontLeftWheel.steerAngle = currentsteer;
			FrontRightWheel.steerAngle = currentsteer;
			currentsteer = xAxis1 * (tiltangle);
		} else if (controller == 0) {
			
			// In this mode currentsteer is not computed; whatever value it holds is copied to both
			// wheels, and releasing both flags centres the wheels and sets it to zero.
			if (leftCheck) {
				
				
				speedFactor = GetComponent<Rigidbody>().velocity.magnitude/(topSpeed);
				currentsteer1 = currentsteer ;
				
				FrontLeftWheel.steerAngle = currentsteer1;
				FrontRightWheel.steerAngle = currentsteer1;
				
			} else if (rightCheck) {
				speedFactor = GetComponent<Rigidbody>().velocity.magnitude/(topSpeed);
				currentsteer1 = currentsteer;
				
				FrontLeftWheel.steerAngle = currentsteer1;
				FrontRightWheel.steerAngle = currentsteer1;
			} else {
				FrontLeftWheel.steerAngle = 0;
				FrontRightWheel.steerAngle = 0;
				currentsteer = 0;
			}
		} else if (controller == 3) {
			
			// As in tilt mode, this applies last frame's angle; the stick's local x times 40
			// becomes the next one.
			FrontLeftWheel.steerAngle = currentsteer;
			FrontRightWheel.steerAngle = currentsteer;
			currentsteer = stickX * 40;
		}
		
		
		
		// This runs after the throttle logic, so the brake button overrides any brake torque set
		// above, though motor torque is left as it was.
		if (brake) {
			RearLeftWheel.brakeTorque = brakeValue;
			RearRightWheel.brakeTorque = brakeValue;
			FrontLeftWheel.brakeTorque = brakeValue;
			FrontRightWheel.brakeTorque = brakeValue;
		}
	}

	public void touchDownForword ()
	{
		// The reverse flag decides which drive flag the forward button sets; releasing the button
		// clears both.
		if (reverse) {
			revCheck = true;
		} else {
			forCheck = true;
		}
		
		
	}

	public void touchUpForword ()
	{
		forCheck = false;
		revCheck = false;
		
	}

	public void touchDownBack ()
	{
		// The back button only sets the brake override; it does not drive in reverse.
		brake = true;
	}

	public void touchUpBack ()
	{
		brake = false;
	}

	public void touchDownLeft ()
	{
		leftCheckB = true;
	}

	public void touchUpLeft ()
	{
		leftCheckB = false;
	}

	public void touchDownRight ()
	{
		rightCheckB = true;
	}

	public void touchUpRight ()
	{
		rightCheckB = false;
	}
	private void checkParking(){
		// Casting truncates, so any speed under 1 km/h counts as stopped. hited arms the stopped
		// branch: it starts false, is set only while moving and is cleared after firing. The car
		// must therefore move inside the trigger, and the parked state is set once per stop.
		if((int)speed==0)
		{
			if (hited == true) {
			
			GameObject mainCamera= GameObject.Find("MainCamera");
			PlayArea PA = mainCamera.GetComponent<PlayArea>();
			PA.park = true;
			PA.parkingbarshow.SetActive(true);
				hited = false;
			}
		}
		else{
			// While moving, parking is cancelled, PlayArea's health and b are set to zero and its
			// ptimer coroutine is stopped, on every physics step spent inside the trigger.
			GameObject mainCamera = GameObject.Find ("MainCamera");
			PlayArea PA = mainCamera.GetComponent<PlayArea> ();
			PA.park = false;
			PA.parkingbarshow.SetActive(false);
			PA.health = 0;
			PA.b = 0;
			hited = true;
			PA.StopCoroutine("ptimer");
		}
	}

	public void  breakCar()
	{
		GetComponent<Rigidbody>().constraints  = RigidbodyConstraints.FreezeAll;

	}
	public void  ReleaseCarBreak()
	{
		// None removes every constraint, including any the Rigidbody had before breakCar ran.
		GetComponent<Rigidbody>().constraints  = RigidbodyConstraints.None;
		
	}

	/// <summary>
	/// Moves the car to the nearest reset point and faces it toward the following one, wrapping to
	/// the first point (index 1, after ResetPoint itself) at the end.
	/// </summary>
	public void ResetCar()
	{
		float distance = 1000000000f;
		Vector3 position = transform.position;
		// This is a linear search for the nearest reset point; when two distances are equal, the
		// first one found is kept.
		foreach (Transform t in path)
		{
			float curDistance = Vector3.Distance(position, t.position);
			if (curDistance < distance)
			{
				distance = curDistance;
				closestTransform = t;
			}
		}

		int targetTransform = 0;
		string closestName = closestTransform.name;
		// The loop matches by name and does not stop at the first match, so with duplicate names
		// the last index wins.
		for (int i = 0; i < path_objs.Length; i++)
		{
			if (path_objs[i].name == closestName)
				targetTransform = i;
		}
		
		targetTransform++;
		
		// The index wraps to 1 rather than 0 because index 0 holds ResetPoint. With the root and
		// four points, the last point at index 4 gives 5, which wraps to 1.
		if (targetTransform >= path_objs.Length)
			targetTransform = 1;

		this.transform.position = closestTransform.position ;
		this.transform.LookAt (path_objs [targetTransform]);
		transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
	}

	void OnCollisionEnter(Collision other) {


		if (other.gameObject.tag == "Building") {
			GameObject mainCamera = GameObject.Find ("MainCamera");
			PlayArea PA = mainCamera.GetComponent<PlayArea> ();
			PA.il = true;
			
		} else if (other.gameObject.tag == "AICAR") {
			GameObject mainCamera = GameObject.Find ("MainCamera");
			PlayArea PA = mainCamera.GetComponent<PlayArea> ();
			PA.il = true;
		} else if (other.gameObject.transform.parent != null && other.gameObject.transform.parent.tag == "Building") {
			GameObject mainCamera = GameObject.Find("MainCamera");
			PlayArea PA = mainCamera.GetComponent<PlayArea>();
			PA.il = true;
		}
	}
	void OnTriggerStay(Collider other) {

		// OnTriggerStay fires on every physics step while the colliders overlap, so checkParking
		// and CTT run repeatedly, not once per entry.
		if (other.gameObject.tag == "CharacterPoint") {
			checkParking();
		} else if (other.gameObject.tag == "FinishPoint") {
			
			GameObject mainCamera = GameObject.Find ("MainCamera");
			PlayArea PA = mainCamera.GetComponent<PlayArea>();
			PA.CTT();
		} else if (other.gameObject.tag == "CheckPoint") {
			
			GameObject mainCamera = GameObject.Find ("MainCamera");
			PlayArea PA = mainCamera.GetComponent<PlayArea>();
			PA.CTT();
		}

	}

	
}

/*
 * Holds an AI car still while the player's car or an AI character is inside this trigger zone.
 * Holding clears run and UserCarTrigger, stops its AccidentCheck coroutine, freezes the rigidbody
 * and sets 1000 brake torque on all four wheels; release undoes each step. inside counts tagged
 * objects, so one leaving while another remains keeps the car held. The player's car entering also
 * sounds the horn through BGSound on "forSound".
 */
using UnityEngine;

public class TriggerAICar : MonoBehaviour {
	/// <summary>
	/// Must carry an AICar component, fetched again on every trigger event.
	/// </summary>
	public GameObject AICarObject;
	// Tagged objects now inside the zone.
	private int inside;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter(Collider other)
	{
		AICar AICarScript = AICarObject.GetComponent<AICar>();
		// Counted before branching so that each tagged entry is matched by the decrement on exit.
		if(other.gameObject.tag == "UserCar" || other.gameObject.tag == "AICharacter")
			inside++;
		if(other.gameObject.tag == "UserCar")
		{
			AICarScript.run = false;
			AICarScript.UserCarTrigger = false;
			// Stopped by name, which pairs with the string StartCoroutine call on release.
			AICarScript.StopCoroutine("AccidentCheck");
			AICarScript.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			AICarScript.FrontLeftWheel.brakeTorque = 1000f;
			AICarScript.FrontRightWheel.brakeTorque = 1000f;
			AICarScript.RearLeftWheel.brakeTorque = 1000f;
			AICarScript.RearRightWheel.brakeTorque = 1000f;
			
			GameObject go = GameObject.Find("forSound");
	        BGSound bgs = go.GetComponent<BGSound>();
	        bgs.HornPLAY(); 
		}
		else if(other.gameObject.tag == "AICharacter")
		{
			AICarScript.run = false;
			AICarScript.UserCarTrigger = false;
			AICarScript.StopCoroutine("AccidentCheck");
			AICarScript.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
			AICarScript.FrontLeftWheel.brakeTorque = 1000f;
			AICarScript.FrontRightWheel.brakeTorque = 1000f;
			AICarScript.RearLeftWheel.brakeTorque = 1000f;
			AICarScript.RearRightWheel.brakeTorque = 1000f;
		}
	}
	
	/// <summary>
	/// Mirrors entry. The car is released when the last tagged object leaves the zone; the horn
	/// stops when the player's car leaves.
	/// </summary>
	void OnTriggerExit(Collider other)
	{
		AICar AICarScript = AICarObject.GetComponent<AICar>();
		// Example: the player's car and an AI character both enter, so inside is 2. The first to
		// leave brings it to 1, returns early and keeps the car braked. The second brings it to 0
		// and falls through to release. Untagged objects never reach the decrement because || and
		// && short-circuit.
		if((other.gameObject.tag == "UserCar" || other.gameObject.tag == "AICharacter") && --inside > 0)
		{
			if(other.gameObject.tag == "UserCar")
				GameObject.Find("forSound").GetComponent<BGSound>().HornStop();
			return;
		}
		if(other.gameObject.tag == "UserCar")
		{
			AICarScript.run = true;
			AICarScript.UserCarTrigger = true;
			AICarScript.StartCoroutine("AccidentCheck");
			// None lifts the position and rotation freezes set on entry.
			AICarScript.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			AICarScript.FrontLeftWheel.brakeTorque = 0f;
			AICarScript.FrontRightWheel.brakeTorque = 0f;
			AICarScript.RearLeftWheel.brakeTorque = 0f;
			AICarScript.RearRightWheel.brakeTorque = 0f;
			
			GameObject go = GameObject.Find("forSound");
	        BGSound bgs = go.GetComponent<BGSound>();
	        bgs.HornStop();
		}
			
		else if(other.gameObject.tag == "AICharacter")
		{
			AICarScript.run = true;
			AICarScript.UserCarTrigger = true;
			AICarScript.StartCoroutine("AccidentCheck");
			AICarScript.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
			AICarScript.FrontLeftWheel.brakeTorque = 0f;
			AICarScript.FrontRightWheel.brakeTorque = 0f;
			AICarScript.RearLeftWheel.brakeTorque = 0f;
			AICarScript.RearRightWheel.brakeTorque = 0f;
		}
	}
}

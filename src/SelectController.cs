/*
 * Handles the controller-choice screen: each button plays a click, stores a scheme in "Controller"
 * (wheel 0, acceleration 1, button 2, joystick 3), sets "PlayAreaScene" to 1 and loads "Loading".
 * back sets "PlayAreaScene" to 0 instead and leaves "Controller" unchanged.
 */
using UnityEngine;

public class SelectController : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
			
	}
	
	
	/// <summary>
	/// Looks up "forSound" by name on every call and, unlike SelectCar's click, ignores the mute
	/// key.
	/// </summary>
	void BTSound()      //for all sounds
	{
	    GameObject go = GameObject.Find("forSound");
	    BGSound bgs = go.GetComponent<BGSound>();
		bgs.BTEffect();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void back()
	{
		BTSound();
		
		PlayerPrefs.SetInt("PlayAreaScene", 0);	
		Application.LoadLevel("Loading");	
	}
	
	public void acceleration()
	{
		BTSound();
		
		PlayerPrefs.SetInt("Controller", 1);
		PlayerPrefs.SetInt("PlayAreaScene", 1);	
		Application.LoadLevel("Loading");	
	}
	
	public void button()
	{
		BTSound();
		
		PlayerPrefs.SetInt("Controller", 2);
		PlayerPrefs.SetInt("PlayAreaScene", 1);	
		Application.LoadLevel("Loading");
	}
	
	public void joystick()
	{
		BTSound();
		
		PlayerPrefs.SetInt("Controller", 3);
		PlayerPrefs.SetInt("PlayAreaScene", 1);	
		Application.LoadLevel("Loading");
	}
	
	public void wheel()
	{
		BTSound();
		
		PlayerPrefs.SetInt("Controller", 0);
		PlayerPrefs.SetInt("PlayAreaScene", 1);	
		Application.LoadLevel("Loading");
	}
}

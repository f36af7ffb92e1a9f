/*
 * Runs the parking game's play scene. The level-select buttons pick a level that PlayerPrefs marks
 * as unlocked. GeneralDeclaration then resets the chosen car, the AI cars, the timer, the camera
 * and the checkpoint walls for that level. Update and three coroutines drive the countdown, the
 * damage bar and the parking meter. Levels are stored as 1-based numbers in the ParkingPlace key
 * and map to LevelCheckPoints[level - 1]; the player's car is UserCar[MyCar]. Each time the
 * parking meter fills, the target moves to the next wall in Points; after the last wall the level
 * completes and the next level unlocks. Coroutines are started and stopped by string name so the
 * pause, restart and fail paths can halt them. Time.timeScale 0 freezes play behind each menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PlayArea : MonoBehaviour

{
	/// <summary>
	/// Chase camera on this same GameObject; GeneralDeclaration and CameraClick fetch it and set
	/// its distance and height.
	/// </summary>
	private CarCamera carCamera;
	/// <summary>
	/// Player cars indexed by the MyCar PlayerPrefs value; only that one entry is positioned,
	/// braked and steered from here.
	/// </summary>
	public GameObject[] UserCar;
	public Canvas Pause, LevelFailedAlert, LevelCompletedAlert, PlayAreaMenu, SelectLevel;
	public RawImage Wheel, Left, Right;
	public GameObject Joystick;
	public RawImage Reverse;
	/// <summary>
	/// True while the reverse button shows forward gear; ReverseClick flips it together with
	/// CarDriver.reverse, and GeneralDeclaration sets it back to true.
	/// </summary>
	public bool ReverseDown = true;
	
	//	:TIMER VARIABLE:
	public Text timerM;
	public Text timerS;
	public bool timeron;
	public int seconds;
	public int minutes;
	/// <summary>
	/// Remaining seconds on the level clock: set per level in GeneralDeclaration, decremented by
	/// GoTimer and split into minutes and seconds by Update.
	/// </summary>
	public int i;
	public bool timeon;
	public RawImage TimesUp;
	public Scrollbar life;
	
	/// <summary>
	/// One-frame hit flag that Update reads and clears; while it is true and wait allows, one hit
	/// is counted.
	/// </summary>
	public bool il;
	/// <summary>
	/// Number of counted hits; reaching 5 fails the level.
	/// </summary>
	public int aLife;
	public float lifex = 1f;
	/// <summary>
	/// Cooldown gate that is false for two seconds after a counted hit, so repeat hits inside that
	/// window are ignored.
	/// </summary>
	public bool wait = true;
	
	//	:PARKING VARIABLE:
	private int cameraMode;
	/// <summary>
	/// Scratch array of every active Transform under the current checkpoint parent, refilled by
	/// FindCharacter and FindObjectTransform.
	/// </summary>
	public Transform[] Target;
	/// <summary>
	/// Points holds the level's children named wall in the order found, with one active at a time;
	/// Characters holds its children named Character.
	/// </summary>
	public List<Transform> Points, Characters;
	/// <summary>
	/// One parent per level at index level - 1; only the current level's parent is left active.
	/// </summary>
	public Transform[] LevelCheckPoints;
	/// <summary>
	/// Index into Points of the wall the player must reach now.
	/// </summary>
	public int ChangeTargetTransform;
	public Scrollbar parkingbar;
	/// <summary>
	/// Parking meter fill from 0 to 100; the bar shows health / 100.
	/// </summary>
	public float health;
	/// <summary>
	/// Amount ptimer adds to health every 0.05 seconds; at 5 the meter fills in about a second.
	/// </summary>
	public float value = 5f;
	public int b;
	/// <summary>
	/// Request to start the parking meter; Update starts ptimer once and clears the request.
	/// </summary>
	public bool park;
	/// <summary>
	/// Cleared when time runs out, so a later park request no longer starts the meter.
	/// </summary>
	public bool supposelevelfail;
	public GameObject parkingbarshow;
	//	:Lock Variable:
	public RawImage[] locks;
	//	:Star Variable:
	public RawImage[] StarsC;
	/// <summary>
	/// Star textures indexed by the saved star count of a level.
	/// </summary>
	public Texture[] starT;
//	:Camera Variable:
	public GameObject MapCam;
	/// <summary>
	/// Per-car front cameras indexed by MyCar like UserCar; all stay disabled except in camera mode
	/// 2.
	/// </summary>
	public Camera[] CameraFront;

//	:AWAKE AND SOME GENERAL DECLARATION:
	void Awake()
	{
		// GetInt returns 0 for a missing key, so on first launch this block unlocks level 1 and
		// writes the marker so it does not run again.
		if(PlayerPrefs.GetInt("123456") == 0)
		{
			PlayerPrefs.SetInt("unlockLevel", 1);
			PlayerPrefs.SetInt("123456", 100);
		}
		foreach(Camera cam in CameraFront)
		{
			cam.enabled = false;
		}
		
		setLockTexture();
		
		setStars();
		
		MapCam.SetActive(false);
		Pause.enabled = false;
		LevelFailedAlert.enabled = false;
		LevelCompletedAlert.enabled = false;
		SelectLevel.enabled = true;
		PlayAreaMenu.enabled = false;
		TimesUp.enabled = false;
		il = false;
		
		// Controller choice: 0 shows the steering wheel, 2 the left and right buttons, 1 no
		// steering control, and any other value the joystick.
		int ContInterface = PlayerPrefs.GetInt("Controller");
		if (ContInterface == 0) 
		{
			Wheel.enabled = true;
			Left.enabled = false;
			Right.enabled = false;
			Joystick.SetActive(false);
		} 
		else if(ContInterface == 2)
		{
			Wheel.enabled = false;
			Left.enabled = true;
			Right.enabled = true;
			Joystick.SetActive(false);
		}
		else if(ContInterface == 1)
		{
			Wheel.enabled = false;
			Left.enabled = false;
			Right.enabled = false;
			Joystick.SetActive(false);
		}
		else 
		{
			Wheel.enabled = false;
			Left.enabled = false;
			Right.enabled = false;
			Joystick.SetActive(true);
		}
		
		VolumeONOFF();
		
		// Freezes physics and scaled-time coroutines while the level-select menu is up;
		// GeneralDeclaration sets the scale back to 1.
		Time.timeScale = 0;
	}
	
	
	void setLockTexture() // Hide lock texture on unlocked levels
	{
		// Locks 0 to unlockLevel - 1 are hidden, so unlockLevel 3 hides the locks of levels 1 to
		// 3; locks needs at least unlockLevel entries.
		int unlocked = PlayerPrefs.GetInt("unlockLevel");
		for(int i=0; i<unlocked; i++)
		{
			locks[i].enabled = false;
		}
	}
	
	void setStars()
	{
		int unlocked = PlayerPrefs.GetInt("unlockLevel");
		for(int i=0; i<unlocked; i++)
		{
			// A level's saved star count is used directly as an index into starT, so starT needs
			// an entry for every count that can be stored, including 0 for a level never scored.
			int stars = PlayerPrefs.GetInt("StarScore"+(i+1));
			StarsC[i].texture = starT[stars];
		}
	}
	
	//	:All The Level Select Button OnClick Methods:
	public void level1()
	{
		
		// Level 1 is always playable, so it skips the unlock check that the other level buttons
		// make.
		ClickSound();
		PlayerPrefs.SetInt("ParkingPlace", 1);
		GeneralDeclaration();
	}
	
	public void level2()
	{
		
		ClickSound();
		// Each level button stores its 1-based level number only once unlockLevel has reached it;
		// a click on a locked level plays the click sound and does nothing else.
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 2)
		{
			PlayerPrefs.SetInt("ParkingPlace",2);
			GeneralDeclaration();
		}
		
	}
	
	public void level3()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 3)
		{
			PlayerPrefs.SetInt("ParkingPlace",3);
			GeneralDeclaration();
		}
		
	}
	
	public void level4()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 4)
		{
			PlayerPrefs.SetInt("ParkingPlace",4);
			GeneralDeclaration();
		}
		
	}
	public void level5()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 5)
		{
			PlayerPrefs.SetInt("ParkingPlace",5);
			GeneralDeclaration();
		}
		
	}
	
	public void level6()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 6)
		{
			PlayerPrefs.SetInt("ParkingPlace",6);
			GeneralDeclaration();
		}
		
	}
	public void level7()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 7)
		{
			PlayerPrefs.SetInt("ParkingPlace",7);
			GeneralDeclaration();
		}
		
	}
	
	public void level8()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 8)
		{
			PlayerPrefs.SetInt("ParkingPlace",8);
			GeneralDeclaration();
		}
		
	}
	
	public void level9()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 9)
		{
			PlayerPrefs.SetInt("ParkingPlace",9);
			GeneralDeclaration();
		}
		
	}
	public void level10()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 10)
		{
			PlayerPrefs.SetInt("ParkingPlace",10);
			GeneralDeclaration();
		}
		
	}
	public void level11()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 11)
		{
			PlayerPrefs.SetInt("ParkingPlace",11);
			GeneralDeclaration();
		}
		
	}
	public void level12()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 12)
		{
			PlayerPrefs.SetInt("ParkingPlace",12);
			GeneralDeclaration();
		}
		
	}
	public void level13()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 13)
		{
			PlayerPrefs.SetInt("ParkingPlace",13);
			GeneralDeclaration();
		}
		
	}
	public void level14()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 14)
		{
			PlayerPrefs.SetInt("ParkingPlace",14);
			GeneralDeclaration();
		}
		
	}
	public void level15()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 15)
		{
			PlayerPrefs.SetInt("ParkingPlace",15);
			GeneralDeclaration();
		}
		
	}
	
	public void level16()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 16)
		{
			PlayerPrefs.SetInt("ParkingPlace",16);
			GeneralDeclaration();
		}
		
	}
	
	public void level17()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 17)
		{
			PlayerPrefs.SetInt("ParkingPlace",17);
			GeneralDeclaration();
		}
		
	}
	public void level18()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 18)
		{
			PlayerPrefs.SetInt("ParkingPlace",18);
			GeneralDeclaration();
		}
		
	}
	public void level19()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 19)
		{
			PlayerPrefs.SetInt("ParkingPlace",19);
			GeneralDeclaration();
		}
		
	}
	public void level20()
	{
		
		ClickSound();
		int tempsunlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(tempsunlockLevel >= 20)
		{
			PlayerPrefs.SetInt("ParkingPlace",20);
			GeneralDeclaration();
		}
		
	}
	
	//	:NOW GENERAL DECLARATION METHOD:
	void GeneralDeclaration()
	{
		// Undoes the timeScale 0 set by Awake or the menus; while it stays 0, GoTimer's
		// WaitForSeconds never elapses.
		Time.timeScale = 1f;
		MapCam.SetActive(true);
		foreach(Camera cam in CameraFront)
		{
			cam.enabled = false;
		}
		// Stops the car's leftover motion and releases the brake applied when the previous level
		// ended or timed out.
		UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>().GetComponent<Rigidbody>().velocity= Vector3.zero;
		UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>().ReleaseCarBreak();
		
		SelectLevel.enabled = false;
		PlayAreaMenu.enabled = true;
		// Refills the damage bar; together with aLife = 0 below, five 0.2 hits empty it again.
		// GoTimer is started next, counting down from the i set per level further on.
		life.size=1f;
		//Timer
		StartCoroutine("GoTimer");
		
		// Reactivates the previous level's walls and characters before rescanning.
		// GetComponentsInChildren skips inactive objects by default, so on a replay of the same
		// level the walls switched off last time would otherwise be missed.
		foreach(Transform tr in Points)
		{
			tr.gameObject.SetActive(true);
		}
		foreach(Transform tr in Characters)
		{
			tr.gameObject.SetActive(true);
		}
		
		
		
		//Button Reverse Again On
		Reverse.rectTransform.pivot = new Vector2(0.5f, -0.1f);
		
		CarDriver move = UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>();
		move.reverse = false;
		ReverseDown = true;
		
		carCamera = GetComponent<CarCamera>();
		
		// Cars 2 and 3 get a farther, higher chase camera than the other cars.
		if(PlayerPrefs.GetInt("MyCar") == 2 || PlayerPrefs.GetInt("MyCar") == 3)
		{
			carCamera.distance = 2.5f;
			carCamera.height = 0.8f;
		}
		else
		{
			carCamera.distance = 2f;
			carCamera.height = 0.7f;
		}
		// cameraMode 0 matches the near chase distance and height set just above, which CameraClick
		// treats as its first mode.
		cameraMode=0;
		lifex = 1f;
		wait = true;
		
		// Resets the hit count, the meter fill and the wall index so nothing carries over from an
		// earlier attempt.
		aLife = 0;
		health = 0f;
		ChangeTargetTransform = 0;
		b = 0;
		VolumeONOFF();
		
		park = false;
		// Stops a parking meter still running from the previous attempt; supposelevelfail true
		// lets Update start a new one.
		StopCoroutine("ptimer");
		supposelevelfail = true;
		parkingbarshow.SetActive(false);
		parkingbar.size=health/100;
		
		// Only the current level's checkpoint parent stays active, and it must be active before
		// the scans below because they see only active children.
		foreach(Transform tr in LevelCheckPoints)
		{
			tr.gameObject.SetActive(false);
		}
		
		// ParkingPlace is 1-based, so level 4 activates LevelCheckPoints[3].
		int levelIndex = PlayerPrefs.GetInt("ParkingPlace");
		levelIndex--;
		LevelCheckPoints[levelIndex].gameObject.SetActive(true);
		
		// FindCharacter runs before FindObjectTransform, which switches off all but the first
		// wall.
		FindCharacter();
		
		FindObjectTransform();
		
		ResetAllAICars();
		
		//Giving time according to Level 
		int mycar = PlayerPrefs.GetInt("MyCar");
		int level = PlayerPrefs.GetInt("ParkingPlace");
		// GameObject.Find returns null when the named object is absent, so the scene must contain
		// objects named MainCamera and forSound carrying GameOver and BGSound.
		GameObject mainCamera = GameObject.Find("MainCamera");
		GameOver gameOver = mainCamera.GetComponent<GameOver>();
		GameObject soundObject = GameObject.Find("forSound");
		BGSound bgSound = soundObject.GetComponent<BGSound>();
		// Per-level setup: the clock i, GameOver.tTime and GameOver.starscore all get the same
		// number of seconds, and the car is placed at the level's start pose. For example, level 1
		// gives 75 seconds, which Update shows as 01:15, and turns the car to 180 degrees yaw.
		if(level == 1)
		{
			i = 75;
			gameOver.tTime = 75;
			gameOver.starscore=75;
			UserCar[mycar].transform.position = new Vector3(-28.36f,-6.49f,31.72f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 2)
		{
			i = 80;
			gameOver.tTime = 80;
			gameOver.starscore=80;
			UserCar[mycar].transform.position = new Vector3(-6.77f,-6.49f,20.03f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 3)
		{
			i = 95;
			gameOver.tTime = 95;
			gameOver.starscore=95;
			UserCar[mycar].transform.position = new Vector3(-17.54f,-6.49f,-4.37f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 4)
		{
			i = 115;
			gameOver.tTime = 115;
			gameOver.starscore=115;
			UserCar[mycar].transform.position = new Vector3(-49.97f,-6.49f,-11.38f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 5)
		{
			i = 103;
			gameOver.tTime = 103;
			gameOver.starscore=103;
			UserCar[mycar].transform.position = new Vector3(-27.153f,-6.49f,-11.38f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 6)
		{
			i = 120;
			gameOver.tTime = 120;
			gameOver.starscore=120;
			UserCar[mycar].transform.position = new Vector3(-38.4f,-6.49f,2.7f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		
		else if(level == 7)
		{
			i = 142;
			gameOver.tTime = 142;
			gameOver.starscore=142;
			UserCar[mycar].transform.position = new Vector3(-19.164f,-6.5f,24.34f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 8)
		{
			i = 130;
			gameOver.tTime = 130;
			gameOver.starscore=130;
			UserCar[mycar].transform.position = new Vector3(50.61f,-6.5f,-38.4f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 9)
		{
			i = 173;
			gameOver.tTime = 173;
			gameOver.starscore=173;
			UserCar[mycar].transform.position = new Vector3(39.68f,-6.5f,25.57f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 270f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 10)
		{
			i = 180;
			gameOver.tTime = 180;
			gameOver.starscore=180;
			UserCar[mycar].transform.position = new Vector3(-6.87f,-6.5f,49.78f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 11)
		{
			i = 150;
			gameOver.tTime = 150;
			gameOver.starscore=150;
			UserCar[mycar].transform.position = new Vector3(-18.15f,-6.5f,38.63f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 12)
		{
			i = 180;
			gameOver.tTime = 180;
			gameOver.starscore=180;
			UserCar[mycar].transform.position = new Vector3(-30.42f,-6.5f,-44.02f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 13)
		{
			i = 196;
			gameOver.tTime = 196;
			gameOver.starscore=196;
			UserCar[mycar].transform.position = new Vector3(-18.37f,-6.5f,-33.12f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 14)
		{
			i = 200;
			gameOver.tTime = 200;
			gameOver.starscore=200;
			UserCar[mycar].transform.position = new Vector3(-5.536f,-6.5f,-0.2f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 15)
		{
			i = 210;
			gameOver.tTime = 210;
			gameOver.starscore=210;
			UserCar[mycar].transform.position = new Vector3(25.42f,-6.5f,-24.3f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 180f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 16)
		{
			i = 232;
			gameOver.tTime = 232;
			gameOver.starscore=232;
			UserCar[mycar].transform.position = new Vector3(-27.06f,-6.5f,-26.05f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 17)
		{
			i = 236;
			gameOver.tTime = 236;
			gameOver.starscore=236;
			UserCar[mycar].transform.position = new Vector3(-41.77f,-6.5f,-17.75f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 18)
		{
			i = 222;
			gameOver.tTime = 222;
			gameOver.starscore=222;
			UserCar[mycar].transform.position = new Vector3(44.82f,-6.5f,-18.72f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 19)
		{
			i = 265;
			gameOver.tTime = 265;
			gameOver.starscore=265;
			UserCar[mycar].transform.position = new Vector3(3.4f,-6.5f,2.8f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 90f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		else if(level == 20)
		{
			i = 265;
			gameOver.tTime = 265;
			gameOver.starscore=265;
			UserCar[mycar].transform.position = new Vector3(7.17f,-6.5f,8.1f);
			UserCar[mycar].transform.rotation = Quaternion.Euler(0f, 0f, 0f);
			CarDriver m = UserCar[mycar].gameObject.GetComponent<CarDriver>();
			bgSound.MAXSPEED = m.topSpeed;
		}
		
		// :For CameraPosition Change
		
		Vector3 pos = UserCar[PlayerPrefs.GetInt("MyCar")].transform.position;
		// Places this camera rig 3 units above the car and aligns it with the car's heading.
		transform.position = new Vector3(pos.x,pos.y+3f,pos.z);
		transform.rotation = UserCar[PlayerPrefs.GetInt("MyCar")].transform.rotation;
		
		int soundImage = PlayerPrefs.GetInt("soundImage");
		// soundImage 1 means sound is off, so the engine stays stopped.
		if(soundImage != 1)
		{
			GameObject forSound = GameObject.Find("forSound");
			BGSound sound = forSound.GetComponent<BGSound>();
			sound.CarEnginePlay();
		}
		else
		{
			GameObject forSound = GameObject.Find("forSound");
			BGSound sound = forSound.GetComponent<BGSound>();
			sound.CarEngineStop();
		}
	}
	
//	:Find Checkpoint Object according to location:
	void FindObjectTransform()
	{
		//getting
		int levelIndex = PlayerPrefs.GetInt("ParkingPlace");
		levelIndex--;
		// Collects every child named exactly wall under the active checkpoint, in the order
		// GetComponentsInChildren returns them; that order is the order in which the player must
		// reach them.
		Target = LevelCheckPoints[levelIndex].GetComponentsInChildren<Transform>();
		// creating instance
		Points = new List<Transform>();
		foreach (Transform item in Target)
		{ 
			if (item.name == "wall")
			{ 
				Target = LevelCheckPoints[levelIndex].GetComponentsInChildren<Transform>();
				Points.Add(item);
			}
		} 
		
		// Only the first wall is left active, and CTT switches the rest on one at a time. The
		// active checkpoint needs at least one wall, because Points[0] is read.
		foreach(Transform tr in Points)
		{
			tr.gameObject.SetActive(false);
		}
		Points[0].gameObject.SetActive(true);
		ChangeTargetTransform = 0;
	}
	
	void FindCharacter()
	{
		//getting
		int levelIndex = PlayerPrefs.GetInt("ParkingPlace");
		levelIndex--;
		// Each child named Character must carry an InstantiateCharacter component, whose
		// LoadCharacter is called once per level start.
		Target = LevelCheckPoints[levelIndex].GetComponentsInChildren<Transform>();
		// creating instance
		Characters = new List<Transform>();
		foreach (Transform item in Target)
		{ 
			if (item.name == "Character")
			{ 
				Target = LevelCheckPoints[levelIndex].GetComponentsInChildren<Transform>();
				Characters.Add(item);
			}
		} 
		
		for(int i=0;i<Characters.Count;i++)
		{
			Characters[i].GetComponent<InstantiateCharacter>().LoadCharacter();
		}
		
	}

//	:Parking Meter:
	
	IEnumerator ptimer()
	{
		// Fills the meter. Every 0.05 seconds of scaled time the bar is set from health, then
		// health grows by value. With value 5 the bar shows 0, 0.05 and so on, reaching 1 on the
		// 21st step, about 1.05 seconds after the start, when the current wall is handed to CTT.
		while (true)
		{
			// b counts the meter's steps and goes back to 0 when the meter fills.
			b++;
			yield return new WaitForSeconds(0.05f);
			parkingbar.size=health/100;
			health = health + value;
			if(parkingbar.size == 1f){
				b = 0;
				parkingbarshow.SetActive(false);
				CTT();
				StopCoroutine("ptimer");
			}
		}
	}
	
	public void CTT()
	{
		// Last wall reached: stops the clock, lets GameOver finish the level, advances and unlocks
		// the next level, brakes the car, hides its Arrow and disables this component so Update
		// stops running. With three walls, indices 0 and 1 only move the target and index 2 ends
		// the level.
		if(ChangeTargetTransform == Points.Count-1)
		{
			Points[ChangeTargetTransform].gameObject.SetActive(false);
			GameObject mainCamera = GameObject.Find("MainCamera");
			
			StopCoroutine("GoTimer");
			GameOver gameOver = mainCamera.GetComponent<GameOver>();
			gameOver.gameover();
			levelUpValueSet();
			
			UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>().breakCar();
			UserCar[PlayerPrefs.GetInt("MyCar")].GetComponentInChildren<Arrow>().show = false;
			StopCoroutine("ptimer");
			this.enabled= false;
		}
		else
		{
			// Otherwise the next wall becomes the only active one.
			Points[ChangeTargetTransform].gameObject.SetActive(false);
			ChangeTargetTransform++;
			Points[ChangeTargetTransform].gameObject.SetActive(true);
		}
	}
//	:TIMER OPTIONES:
	void Update ()
	{
		// Shows i as two-digit minutes and seconds, so 75 gives 01 and 15.
		minutes = i / 60;
		seconds = i % 60;
		timerM.text = minutes.ToString("00");
		timerS.text = seconds.ToString("00");
		
		// A hit costs 0.2 of the life bar and counts toward aLife, then wait blocks further hits
		// for two seconds through Waitfor2. Since the bar starts at 1, the fifth hit empties it
		// and fails the level: the alert opens, the clock stops, showI is called on the Add
		// object's component and time freezes.
		if(il)
		{
			if(wait)
			{
				life.size=life.size-0.2f;
				aLife++;
				StartCoroutine("Waitfor2");
				wait=false;
			}
			
			if (aLife == 5) 
			{
				LevelFailedAlert.enabled = true;
				StopCoroutine("GoTimer");
				GameObject add = GameObject.Find("Add");
				GoogleMobileAdsDemoScript show = add.GetComponent<GoogleMobileAdsDemoScript>();
				show.showI();
				Time.timeScale = 0;
				
			}
			
			// il is cleared on every frame it is seen, so a hit during the cooldown is dropped
			// rather than queued.
			il = false;
		}
		
		// A park request starts the meter only while the level can still be won; after time runs
		// out, supposelevelfail is false and park stays set with no effect.
		if(park)
		{
			if(supposelevelfail)
			{
				parkingbarshow.SetActive(true);
				StartCoroutine("ptimer");
				park = false;
			}
		}
		else
		{
			// With no pending request, the bar just mirrors health.
			parkingbar.size=health/100;
		}
		
	}
	
	IEnumerator Waitfor2()
	{
		// Uses scaled time, so the cooldown also pauses while timeScale is 0.
		yield return new WaitForSeconds(2f);
		wait=true;
		StopCoroutine("Waitfor2");
	}

	
	/// <summary>
	/// Counts i down once per scaled second; timeScale 0 holds it. PauseClick stops it, and
	/// ResumeClick starts a new one that continues from the current i.
	/// </summary>
	IEnumerator GoTimer () 
	{
		while (true)
		{
			yield return new WaitForSeconds(1f);
			i--;
			
			
			// Time up: the TimesUp image shows for 1.5 seconds while the car is braked and the
			// meter hidden, then the failed alert and showI follow and time freezes.
			// supposelevelfail is cleared first, so no parking meter can start in that gap.
			if (i == 0) 
			{
				TimesUp.enabled = true;
				supposelevelfail = false;
				parkingbarshow.SetActive(false);
				UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>().breakCar();
				yield return new WaitForSeconds(1.5f);
				TimesUp.enabled = false;
				LevelFailedAlert.enabled = true;
				GameObject add = GameObject.Find("Add");
				GoogleMobileAdsDemoScript show = add.GetComponent<GoogleMobileAdsDemoScript>();
				show.showI();
				Time.timeScale = 0;
				StopCoroutine("ptimer");
				StopCoroutine ("GoTimer");
				
			}
		}
	}
	
//	:Click Sound on each buttons:
	void ClickSound()
	{
		// A sound1 value of 1 turns button clicks off; any other value, including the default 0,
		// plays them.
		int sound1 = PlayerPrefs.GetInt("sound1");
		if(sound1 != 1)
		{
			GameObject forSound = GameObject.Find("forSound");
			BGSound sound = forSound.GetComponent<BGSound>();
			sound.BTEffect();
		}
	}

//	:All the Button OnClick Methods in Play Scene:
	public void PauseClick()
	{
		ClickSound();
		Pause.enabled = true;
		Time.timeScale = 0;
		StopCoroutine("GoTimer");
		
		GameObject forSound = GameObject.Find("forSound");
		BGSound sound = forSound.GetComponent<BGSound>();
		sound.CarEngineStop();
	}
	
	public void selectlevelclick()
	{
		// Returns to the level menu. Locks and stars are redrawn because a completed level may
		// have raised unlockLevel or a star score, and enabled is set again because CTT disables
		// this component when a level ends.
		ClickSound();
		
		PlayAreaMenu.enabled = false;
		LevelFailedAlert.enabled = false;
		LevelCompletedAlert.enabled = false;
		Pause.enabled = false;
		SelectLevel.enabled = true;
		setLockTexture();
		setStars();
		enabled = true;
		MapCam.SetActive(false);
		Time.timeScale=0;
		
		GameObject forSound = GameObject.Find("forSound");
		BGSound sound = forSound.GetComponent<BGSound>();
		sound.CarEngineStop();
		sound.HornStop();
	}
	
	public void moregameclick()
	{
		ClickSound();
		GameObject add = GameObject.Find("Add");
		GoogleMobileAdsDemoScript show = add.GetComponent<GoogleMobileAdsDemoScript>();
		show.MoreGamesLink();
	}
	public void VolumeONOFF()
	{
		// When soundImage is not 1, switches from the menu music to the play-area music; otherwise
		// silences both. The engine is stopped here in both cases and is started later by
		// GeneralDeclaration or the resume, next and retry buttons.
		int soundImage = PlayerPrefs.GetInt("soundImage");
		if(soundImage != 1)
		{
			GameObject forSound = GameObject.Find("forSound");
			BGSound sound = forSound.GetComponent<BGSound>();
			sound.bgStop();
			sound.playAreaPlay();
			sound.CarEngineStop();
		}
		else
		{
			GameObject forSound = GameObject.Find("forSound");
			BGSound sound = forSound.GetComponent<BGSound>();
			sound.bgStop();
			sound.playAreaStop();
			sound.CarEngineStop();
		}
	}
	
	public void RestartClick()
	{
		// Replays the level stored in ParkingPlace through the same setup path as a level button;
		// enabled is restored because a finished level leaves this component disabled.
		ClickSound();
		LevelFailedAlert.enabled = false;
		Pause.enabled = false;
		GeneralDeclaration();
		//To avoid other car coming if reset car while change camera
		UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>().GetComponent<Rigidbody>().velocity= Vector3.zero;
		UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>().ReleaseCarBreak();
		ResetAllAICars();
		enabled = true;
	}
	
	void ResetAllAICars()
	{
		// Expects the objects ALL_AI_CARS/AI_Car1 to AI_Car8, since i runs from 1 to 8; each one
		// has its velocity zeroed and its own ResetMe called.
		for(int i=1;i<9;i++)
		{
			GameObject carObject = GameObject.Find("ALL_AI_CARS/AI_Car"+i);
			AICar aiCar = carObject.GetComponent<AICar>();
			aiCar.GetComponent<Rigidbody>().velocity = Vector3.zero;
			aiCar.ResetMe();
		}
	}
	public void HomeClick()
	{
		// Clears PlayAreaScene, loads the Loading scene and restores timeScale 1 so that play is
		// not left frozen by a menu here.
		ClickSound();
		PlayerPrefs.SetInt("PlayAreaScene", 0);
		Application.LoadLevel("Loading");
		Time.timeScale = 1;
	}
	
	public void ResumeClick()
	{
		ClickSound();
		Pause.enabled = false;
		Time.timeScale = 1;
		// GoTimer was stopped by name in PauseClick; starting it again resumes the countdown from
		// the current i.
		StartCoroutine("GoTimer");
		GameObject forSound = GameObject.Find("forSound");
		BGSound sound = forSound.GetComponent<BGSound>();
		sound.CarEnginePlay();
	}
	
	public void NextLevelClick()
	{
		// levelUpValueSet already advanced ParkingPlace when the level ended, so
		// GeneralDeclaration here loads the next level; after level 20 the value stays 20 and the
		// last level repeats.
		ClickSound();
		LevelFailedAlert.enabled = false;
		LevelCompletedAlert.enabled = false;
		GeneralDeclaration();
		//To avoid other car coming if reset car while change camera
		UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>().GetComponent<Rigidbody>().velocity= Vector3.zero;
		UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>().ReleaseCarBreak();
		ResetAllAICars();
		
		enabled= true;
		GameObject forSound = GameObject.Find("forSound");
		BGSound sound = forSound.GetComponent<BGSound>();
		sound.CarEnginePlay();
	}
	
	public void levelUpValueSet()
	{
		// Advances ParkingPlace by one and raises unlockLevel by one when the new level lies
		// beyond it. For example, finishing level 3 with unlockLevel 3 gives ParkingPlace 4 and
		// unlockLevel 4, while replaying level 2 afterwards leaves unlockLevel at 4. Level 20 is
		// the last, so nothing changes there.
		int level = PlayerPrefs.GetInt("ParkingPlace");
		if(level == 20){
			return;
		}
		PlayerPrefs.SetInt("ParkingPlace", (level+1));
		int unlockLevel = PlayerPrefs.GetInt("unlockLevel");
		if(level+1 > unlockLevel)
		{
			PlayerPrefs.SetInt("unlockLevel", unlockLevel+1);
		}
	}
	
	public void RetryClick()
	{
		// Turned on first because completing a level disables this component.
		enabled = true;
		ClickSound();
		// Level completion advanced "ParkingPlace" unless the level just finished was the last, whose
		// checkpoints are still the active ones; stepping back one replays the level just finished.
		int level = PlayerPrefs.GetInt("ParkingPlace");
		// For example, finishing level 5 left ParkingPlace at 6 while LevelCheckPoints[4] is still
		// active, so LevelCheckPoints[5] is inactive and level drops back to 5.
		if(!LevelCheckPoints[level-1].gameObject.activeSelf)
			level--;
		PlayerPrefs.SetInt("ParkingPlace", level);
		LevelCompletedAlert.enabled = false;
		GeneralDeclaration();
		//To avoid other car coming if reset car while change camera
		UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>().GetComponent<Rigidbody>().velocity= Vector3.zero;
		UserCar[PlayerPrefs.GetInt("MyCar")].GetComponent<CarDriver>().ReleaseCarBreak();
		ResetAllAICars();
		
		GameObject forSound = GameObject.Find("forSound");
		BGSound sound = forSound.GetComponent<BGSound>();
		sound.CarEnginePlay();
		
	}
	
	public void ResetCar()
	{
		// Hands the reset to the chosen car's own CarDriver.ResetCar; the clock and the meter keep
		// running.
		ClickSound();
		//getting
		int myCar = PlayerPrefs.GetInt("MyCar");
		
		CarDriver driver = UserCar[myCar].GetComponent<CarDriver>();
		driver.ResetCar();
	}
	
	public void CameraClick()
	{
		ClickSound();
		// Cycles three views. Mode 0, the near chase, goes to 1, a farther and higher chase; 1
		// goes to 2, the chosen car's own front camera; 2 returns to the near chase that
		// GeneralDeclaration sets. In mode 1, cars 2 and 3 get distance 4 and height 2, and the
		// other cars get 3 and 1.5.
		if(cameraMode == 0 )
		{
			foreach(Camera cam in CameraFront)
			{
				cam.enabled = false;
			}
			
				carCamera = GetComponent<CarCamera>();
				
			if(PlayerPrefs.GetInt("MyCar") == 2 || PlayerPrefs.GetInt("MyCar") == 3)
			{
				carCamera.distance = 4f;
				carCamera.height = 2f;
			}
			else
			{
				carCamera.distance = 3f;
				carCamera.height = 1.5f;
			}
			
			cameraMode=1;
		}
		else if(cameraMode == 1)
		{
			foreach(Camera cam in CameraFront)
			{
				cam.enabled = false;
			}
			
			// CameraFront needs one entry per car index, because MyCar selects the camera.
			CameraFront[PlayerPrefs.GetInt("MyCar")].enabled = true;
			
			cameraMode=2;
		}
		else if(cameraMode == 2)
		{
			foreach(Camera cam in CameraFront)
			{
				cam.enabled = false;
			}
			
				carCamera = GetComponent<CarCamera>();
				
			if(PlayerPrefs.GetInt("MyCar") == 2 || PlayerPrefs.GetInt("MyCar") == 3)
			{
				carCamera.distance = 2.5f;
				carCamera.height = 0.8f;
			}
			else
			{
				carCamera.distance = 2f;
				carCamera.height = 0.7f;
			}
			
			cameraMode=0;
		}
		//:END OF CHANGE CAMERA:	
	}
	
	//:Reverse:
	public void ReverseClick()
	{
		ClickSound();
		// Toggles the gear. The first press sets reverse and moves the button's pivot from y -0.1
		// to 1.1 to show the new state; the next press undoes both.
		if(ReverseDown)
		{
			Reverse.rectTransform.pivot = new Vector2(0.5f, 1.1f);
			int myCar = PlayerPrefs.GetInt("MyCar");
			CarDriver driver = UserCar[myCar].GetComponent<CarDriver>();
			driver.reverse = true;
			ReverseDown = false;
		}
		else
		{
			Reverse.rectTransform.pivot = new Vector2(0.5f, -0.1f);
			int myCar = PlayerPrefs.GetInt("MyCar");
			CarDriver driver = UserCar[myCar].GetComponent<CarDriver>();
			driver.reverse = false;
			ReverseDown = true;
		}
	}
		
	
}

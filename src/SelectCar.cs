/*
 * Drives the car-selection menu: it switches between a splash canvas and a chooser canvas, cycles
 * through GOList by enabling one camera at a time, and keeps the chosen index in the PlayerPrefs
 * key "MyCar". Music state lives in the keys "sound1", "allSound" and "soundImage"; it is applied
 * to the BGSound on the object named "forSound" and shown by swapping the Music icon. Ads, rating
 * and more-games links go through the GoogleMobileAdsDemoScript on the object named "Add". Most
 * button handlers first call ClickSound, which stays silent while "sound1" is 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SelectCar : MonoBehaviour 
{
	/// <summary>
	/// Each entry needs a Camera component; the selected item is the one whose camera is enabled.
	/// </summary>
	public GameObject[] GOList;
		
	/// <summary>
	/// Index into GOList of the shown item, kept in range by ShowID.
	/// </summary>
	private int _currentID;
	private int _currentID1;

		public Canvas Splash;
		public Canvas ChooseBus;	
		public RawImage Music;
		/// <summary>
		/// Index 0 is shown while music is off and index 1 while it is on.
		/// </summary>
		public Texture[] MusicOn_Off;
		

	public void Awake () 
	{
		// Selection restarts at the first item on every load, and "MyCar" is written at once so it
		// matches.
		_currentID = 0;	
		PlayerPrefs.SetInt("MyCar", _currentID);
		
		// Disable all cameras
		foreach (GameObject g in GOList)
			g.GetComponent<Camera>().enabled = false;			
		
		ChooseBus.enabled = false;
		
		// Show first item
		ShowID(0);
		
		// GetInt returns 0 for a missing key, so this runs only until "FCheck" is set. musicOnOff
		// first turns audio off and sets "allSound" to 1, then these lines reset "sound1" and
		// "soundImage" to 0, so VolumeONOFF below restarts the background music.
		int firstCheck = PlayerPrefs.GetInt("FCheck");
		if(firstCheck == 0)
		{
		   musicOnOff();	//.....................first time true for background
		   PlayerPrefs.SetInt("FCheck", 50);  //....first check for logo screen
		   PlayerPrefs.SetInt("sound1", 0); //......first check for game scene
		   PlayerPrefs.SetInt("soundImage", 0);  //.......first check for image change
		}
		
		
		// "allSound" is 1 once musicOnOff has ever run; VolumeONOFF then reapplies the stored
		// state.
		int checkSoundStatus = PlayerPrefs.GetInt("allSound");
		if(checkSoundStatus == 1)
		{
		    VolumeONOFF();
		}
		
		StartCoroutine("DisplayAdds");
	}
	
	/// <summary>
	/// Waits 0.1 s, then finds the "Add" object and shows the banner through showB.
	/// </summary>
	IEnumerator DisplayAdds()
	{
		yield return new WaitForSeconds(0.1f);
		GameObject go1 = GameObject.Find("Add");
        GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();
        add.showB();	
	}
	
	
	
	/// <summary>
	/// Arrow keys behave like the buttons but without a click; "MyCar" is rewritten every frame,
	/// whatever the input.
	/// </summary>
	private void Update()
	{	
		// Key Input management 
		if (Input.GetKeyDown(KeyCode.RightArrow))	
		   ShowNext();	
		
		if (Input.GetKeyDown(KeyCode.LeftArrow))
     		 ShowPrevious();
		PlayerPrefs.SetInt("MyCar", _currentID);
	}

	//-------------------------------------------------------------------
	private void ClickSound()
	{
	  // A "sound1" of 1 means muted, and clicks are silenced too.
	  int sound1 = PlayerPrefs.GetInt("sound1");
	   if(sound1 != 1)
	   {
		GameObject go = GameObject.Find("forSound");
		BGSound bgso = go.GetComponent<BGSound>();
		bgso.BTEffect();
	   }
	}
	//---------------------------------------------------------------------
	public void getLeftHit () 
	{	
		ClickSound();
		
		// Display previous Item
	  	ShowPrevious();
		
		
		// ShowPrevious has already moved _currentID, so the new index is stored.
		PlayerPrefs.SetInt("MyCar", _currentID);
	}
	
	
	public void getRightHit () 
	{		
		ClickSound();
		
		// Display next Item
		ShowNext();
		
		PlayerPrefs.SetInt("MyCar", _currentID);
	}
	
	private void ShowNext()
	{
		_currentID1 += 1;
		ShowID(_currentID + 1);
	}
	
	private void ShowPrevious()
	{
		_currentID1 -= 1;
		ShowID(_currentID - 1);
	}
	
	
	/// Display Item and disable last Item
	/// <param name="ID">Chosen Item ID</param>
	private void ShowID(int ID)
	{
		// If the required item is out of the array, reset.
		if (ID < 0) 
		   ID = GOList.Length - 1;
		   
		else if (ID > GOList.Length - 1) 
		   ID = 0;			
		
		// Disable current camera
		GOList[_currentID].GetComponent<Camera>().enabled = false;	
		
		// Display the required Item
		_currentID = ID;
		// ID has wrapped by now: with 3 items, -1 became 2 and 3 became 0. The old camera was
		// turned off before _currentID changed, so only this one stays enabled.
		GOList[_currentID].GetComponent<Camera>().enabled = true;
	}
	
	/// <summary>
	/// Returns from the chooser canvas to the splash canvas.
	/// </summary>
	public void back()
	{
		ClickSound();
		
		ChooseBus.enabled = false;
		Splash.enabled = true;
	}
	
	
	/// <summary>
	/// "MyCar" already holds the selection when the next scene loads.
	/// </summary>
	public void Next()
	{
		ClickSound();
		
		Application.LoadLevel("SelectController");
		
	}
	
	
	public void InternetAlertClose ()
	{
		ClickSound();
		
	}
	
	
		public void UnlockCarClick()
	{
		ClickSound();
		
		StartCoroutine("checkInternetConnection2");
	}
	
	/// <summary>
	/// A request with no error counts as online; it then sets "ChooseCar" to 1 and shows the
	/// interstitial through showIV. On error nothing happens.
	/// </summary>
	IEnumerator checkInternetConnection2 ()
	{
		WWW www = new WWW("http://google.com");
		yield return www;
		if(www.error == null)
		{
		
		PlayerPrefs.SetInt("ChooseCar", 1);
		GameObject go = GameObject.Find("Add");
        GoogleMobileAdsDemoScript add = go.GetComponent<GoogleMobileAdsDemoScript>();
        add.showIV();

		}
		
	}
	
	
	public void moregameclick()
	{
		ClickSound();
		
		GameObject go1 = GameObject.Find("Add");
        GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();
        add.MoreGamesLink();
	}
	
	
	
	
	//----------------------------
	public void Play ()
	{
		ClickSound();
		
		// Opens the chooser and hides the splash; back reverses this.
		ChooseBus.enabled = true;
		Splash.enabled = false;
		
	}
	
	//---------------------------

	public void Exit()
	{
	 ClickSound();
	 Application.Quit();

	}
	
	
	public void rateusclick()
	{
		ClickSound();
		
		GameObject go1 = GameObject.Find("Add");
        GoogleMobileAdsDemoScript add = go1.GetComponent<GoogleMobileAdsDemoScript>();
        add.RateUsLink();
	}

	/// <summary>
	/// Toggles on "sound1". From 0 it stops background, play-area and engine audio, shows icon 0
	/// and sets "sound1" and "soundImage" to 1. Otherwise it plays the background, shows icon 1 and
	/// sets both to 0. "allSound" becomes 1 either way. ClickSound runs before the toggle, so it
	/// uses the old state.
	/// </summary>
	public void musicOnOff()		   //SOUND PART
	{
		ClickSound();
		int check = PlayerPrefs.GetInt("sound1");
		 if(check == 0)
		   {
			 GameObject go = GameObject.Find("forSound");
			 BGSound bgso = go.GetComponent<BGSound>();	
			 bgso.bgStop();
			 bgso.playAreaStop();
			 bgso.CarEngineStop();
			 
			 Music.texture = MusicOn_Off[0];
			 
			 PlayerPrefs.SetInt("sound1", 1);
			 PlayerPrefs.SetInt("allSound", 1);
			 PlayerPrefs.SetInt("soundImage", 1);
		   }
		   
		else
		{
			 GameObject go1 = GameObject.Find("forSound");
			 BGSound bgso1 = go1.GetComponent<BGSound>();
			 bgso1.bgPlay();
			 bgso1.playAreaStop();
			 bgso1.CarEngineStop();
			 
			 Music.texture = MusicOn_Off[1];
			 
			 PlayerPrefs.SetInt("sound1", 0);
			 PlayerPrefs.SetInt("allSound", 1);
			 PlayerPrefs.SetInt("soundImage", 0);
		}
	}
	
	
	//--------------------=-Volume ON/OFF
	public void VolumeONOFF()
	{
		
		// Applies the stored "soundImage" without writing any key: any value but 1 plays the
		// background and shows icon 1, while 1 stops it and shows icon 0. Both branches also stop
		// the horn.
		int volumeCheck = PlayerPrefs.GetInt("soundImage");
		
		if(volumeCheck != 1)
		   {
			 GameObject go = GameObject.Find("forSound");
			 BGSound bgso = go.GetComponent<BGSound>();	
			 bgso.bgPlay();
			 bgso.playAreaStop();
			 bgso.CarEngineStop();
			 bgso.HornStop();
			 
			 Music.texture = MusicOn_Off[1];	
		   }
		   
		else
		{
			 GameObject go1 = GameObject.Find("forSound");
			 BGSound bgso1 = go1.GetComponent<BGSound>();
			 bgso1.bgStop();
			 bgso1.playAreaStop();
			 bgso1.CarEngineStop();
			 bgso1.HornStop();	
			 
			 Music.texture = MusicOn_Off[0];	
		}
	}
	
	public void PrivacyPolicyClick()
	{
	     Application.OpenURL("http://studio.example/Games_Privacy_policy.php");	
	}
	
}

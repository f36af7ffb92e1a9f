/*
 * Shows the level-completed screen. gameover mutes sound unless muted already, rates the time as
 * one to three stars and saves them, then starts two coroutines that animate the stars and the
 * time. Update waits until both finish, shows an ad from the "Add" object and freezes the game
 * with timeScale 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
	public Text YourTime;
	public Canvas levelcompleted;
	public int scoresecond;
	public Texture[] stars;
	public RawImage starsT;
	public int starscore;
	public int tTime;
	private bool starsShown;
	private bool timeShown;

	void Start(){
		levelcompleted.enabled=false;
	}

	void Update(){
		// Both flags are cleared after use, so the ad and pause run once per gameover call.
		if(starsShown && timeShown){
			int i=UnityEngine.Random.Range(0,2);
			if(i==0){
		GameObject ob = GameObject.Find ("Add");
		GoogleMobileAdsDemoScript AdScript = ob.GetComponent<GoogleMobileAdsDemoScript> ();
		AdScript.showI();
		}else if(i==1){
			GameObject ob = GameObject.Find ("Add");
			GoogleMobileAdsDemoScript AdScript = ob.GetComponent<GoogleMobileAdsDemoScript> ();
			AdScript.showIV();
		}else{
			GameObject ob = GameObject.Find ("Add");
			GoogleMobileAdsDemoScript AdScript = ob.GetComponent<GoogleMobileAdsDemoScript> ();
			AdScript.showI();
			}
		Time.timeScale=0;
		starsShown=false;
		timeShown=false;
			}
		}

	public void gameover(){
		int soundImage = PlayerPrefs.GetInt ("soundImage");
		if (soundImage != 1) {
			GameObject ob=GameObject.Find("forSound");
			BGSound SoundObject=ob.GetComponent<BGSound>();
			SoundObject.bgStop();
			SoundObject.playAreaStop();
			SoundObject.HornStop();
			SoundObject.CarEngineStop();
		}

		GameObject obj=GameObject.Find("MainCamera");
		PlayArea MainObj=obj.GetComponent<PlayArea>();
		scoresecond=tTime-MainObj.i;
		int a=PlayerPrefs.GetInt("ParkingPlace");
		string place=""+a;
		// The star thresholds come from halving starscore. With starscore 100, b=50, c=25 and
		// d=12, so a time of 75 or less earns three stars, up to 87 earns two, and anything slower
		// earns one.
		int b=starscore/2;
		int c=b/2;
		int d=c/2;
		if(scoresecond<=b+c){
			// The per-place record can only rise. "Stars" holds this run's result, and StarImages
			// reads it.
			if(PlayerPrefs.GetInt("StarScore"+place)<3){
		PlayerPrefs.SetInt("StarScore"+place,3);
		}
			PlayerPrefs.SetInt("Stars",3);
		}else if(scoresecond<=b+c+d){
			if(PlayerPrefs.GetInt("StarScore"+place)<2){
			PlayerPrefs.SetInt("StarScore"+place,2);
			}
			PlayerPrefs.SetInt("Stars",2);
		}else{
			if(PlayerPrefs.GetInt("StarScore"+place)<1){
			PlayerPrefs.SetInt("StarScore"+place,1);
			}
			PlayerPrefs.SetInt("Stars",1);
			}

		StartCoroutine("StarImages");
		StartCoroutine("BestTimer");
		levelcompleted.enabled=true;
		}

	IEnumerator StarImages(){
		int a=PlayerPrefs.GetInt("Stars");
		// Each step shows the next texture, so stars needs as many entries as the star count.
		for(int b=0;b<a;b++){
			starsT.texture=stars[b];
			int soundImage = PlayerPrefs.GetInt ("soundImage");
			if (soundImage != 1) {
				GameObject ob=GameObject.Find("forSound");
				BGSound SoundObject=ob.GetComponent<BGSound>();
				SoundObject.StarSound.Play();
				}
			yield return new WaitForSeconds(.7f);
			}
		starsShown=true;
		StopCoroutine("StarImages");
		}

	IEnumerator BestTimer(){
		// The count shows minutes first, then seconds. For example, 75 shows 00, then 01:00
		// through 01:15.
		int minutes1 = scoresecond / 60;
		int seconds1 = scoresecond % 60;
		for (int i = 0; i < minutes1; i++) {
			yield return new WaitForSeconds(.1f);
			YourTime.text=i.ToString("00");
		}
		for (int i = 0; i <= seconds1; i++) {
			yield return new WaitForSeconds(.01f);
			YourTime.text =minutes1.ToString("00")+":"+i.ToString("00");
			}
		timeShown=true;
		StopCoroutine("BestTimer");
		}
	}

using UnityEngine;

/// <summary>
/// The sound object "forSound" of each scene. Every AudioSource sits on its own child, named after
/// its field.
/// </summary>
public class BGSound : MonoBehaviour {
	public AudioSource BGMusic;
	public AudioSource PlayAreaMusic;
	public AudioSource Horn;
	public AudioSource CarEngine;
	public AudioSource ButtonClick;
	public AudioSource StarSound;
	public int CurentSpeed;
	public float MAXSPEED;

	void Update () {
		// The engine note rises from pitch 1 at rest to 2 at MAXSPEED, which the play area sets.
		if (MAXSPEED > 0)
			CarEngine.pitch = 1 + Mathf.Clamp (CurentSpeed / MAXSPEED, 0, 1);
	}

	public void bgPlay () {
		BGMusic.Play ();
	}

	public void bgStop () {
		BGMusic.Stop ();
	}

	public void playAreaPlay () {
		PlayAreaMusic.Play ();
	}

	public void playAreaStop () {
		PlayAreaMusic.Stop ();
	}

	public void HornPLAY () {
		Horn.Play ();
	}

	public void HornStop () {
		Horn.Stop ();
	}

	public void CarEnginePlay () {
		CarEngine.Play ();
	}

	public void CarEngineStop () {
		CarEngine.Stop ();
	}

	public void BTEffect () {
		ButtonClick.Play ();
	}
}

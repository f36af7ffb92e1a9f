// The console host's scenes: each builder makes the objects and field values that the scripts look
// up, as the game's scene files would, with blank textures and AudioSources.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host.Load runs each registered builder while Host.Wake does nothing, and it wakes every object
/// only after the builder returns, so the wiring below is in place before that.
/// </summary>
public static class Scenes
{
	// Each level's start pose in PlayArea: x, z and the turn about y; its walls stand ahead of it.
	static readonly float[,] starts = {
		{ -28.36f, 31.72f, 180 }, { -6.77f, 20.03f, 180 }, { -17.54f, -4.37f, 90 }, { -49.97f, -11.38f, 0 },
		{ -27.153f, -11.38f, 180 }, { -38.4f, 2.7f, 90 }, { -19.164f, 24.34f, 90 }, { 50.61f, -38.4f, 180 },
		{ 39.68f, 25.57f, 270 }, { -6.87f, 49.78f, 180 }, { -18.15f, 38.63f, 90 }, { -30.42f, -44.02f, 90 },
		{ -18.37f, -33.12f, 90 }, { -5.536f, -0.2f, 0 }, { 25.42f, -24.3f, 180 }, { -27.06f, -26.05f, 0 },
		{ -41.77f, -17.75f, 90 }, { 44.82f, -18.72f, 90 }, { 3.4f, 2.8f, 90 }, { 7.17f, 8.1f, 0 } };

	public static void Register ()
	{
		Host.Register ("Loading", () => Obj ("Loading").AddComponent<Loading> ());
		Host.Register ("ChooseCar", ChooseCarScene);
		Host.Register ("SelectController", () => {
			Obj ("SelectController").AddComponent<SelectController> ();
			Sound ();
		});
		Host.Register ("PlayArea", PlayAreaScene);
	}

	static void ChooseCarScene ()
	{
		SelectCar select = Obj ("SelectCar").AddComponent<SelectCar> ();
		// Five views stand 20 apart on x, each with a camera 2 up and 8 back whose CamCam target
		// is BusModel i at the same x. For i = 3 that is Bus3 at (60, 2, -8) and BusModel3 at (60,
		// 0, 0).
		select.GOList = Enumerable.Range (1, 5).Select (i => {
			GameObject view = At (Obj ("Bus" + i), i * 20, 2, -8);
			view.AddComponent<Camera> ();
			view.AddComponent<CamCam> ().Target = At (Obj ("BusModel" + i), i * 20, 0, 0);
			return view;
		}).ToArray ();
		select.Splash = Obj ("Splash").AddComponent<Canvas> ();
		select.ChooseBus = Obj ("ChooseBus").AddComponent<Canvas> ();
		select.Music = Obj ("Music").AddComponent<RawImage> ();
		select.MusicOn_Off = new[] { Tex ("MusicOff"), Tex ("MusicOn") };
		Header header = Obj ("Header", select.Splash.gameObject).AddComponent<Header> ();
		header.gameObject.AddComponent<RectTransform> ();
		// Header's parentsize is a RectTransform on the Splash canvas, sized to the screen as it
		// is read while the scene is built.
		header.parentsize = select.Splash.gameObject.AddComponent<RectTransform> ();
		header.parentsize.sizeDelta = new Vector2 (Screen.width, Screen.height);
		header.realwidth = 1032;
		header.realheight = 100;
		Sound ();
		Obj ("Add").AddComponent<GoogleMobileAdsDemoScript> ();
	}

	static void PlayAreaScene ()
	{
		GameObject main = Obj ("MainCamera");
		main.AddComponent<Camera> ();
		PlayArea play = main.AddComponent<PlayArea> ();
		GameOver over = main.AddComponent<GameOver> ();
		main.AddComponent<CarCamera> ();
		Sound ();
		GameObject resets = At (Obj ("ResetPoints"), 0, -6.5f, 0);
		resets.AddComponent<Resetpoints> ();
		float[] corners = { -28, 20, -28, -10, 10, -10, 10, 20 };
		for (int i = 0; i < 4; i++)
			At (Obj ("ResetPoint" + (i + 1), resets), corners[2 * i], 0, corners[2 * i + 1]);
		// Stick measures drags from the Joystick's position. With its radius of 100, a drag at
		// (1150, 150) puts the knob at (0.5, 0, 0), and one at (1300, 150) is clamped to (1, 0,
		// 0).
		play.Joystick = At (Obj ("Joystick"), 1100, 150, 0);
		Transform stick = At (Obj ("Stick", play.Joystick), 0, 0, 0).AddComponent<Stick> ().transform;

		play.UserCar = new GameObject[5];
		play.CameraFront = new Camera[5];
		for (int i = 0; i < 5; i++) {
			// Bus i + 1 stands at x = 6i, z -60, tagged UserCar. It is stored at index i of both
			// UserCar and CameraFront, so one index picks a bus and its front camera.
			GameObject bus = At (Obj ("UserCar" + (i + 1), null, "UserCar"), i * 6, -6.5f, -60);
			bus.AddComponent<Rigidbody> ();
			bus.AddComponent<Collider> ();
			CarDriver car = bus.AddComponent<CarDriver> ();
			car.ResetPoint = resets.transform;
			car.stick = stick;
			car.FrontLeftWheel = Wheel (bus, "FrontLeftWheel", -1, 2);
			car.FrontRightWheel = Wheel (bus, "FrontRightWheel", 1, 2);
			car.RearLeftWheel = Wheel (bus, "RearLeftWheel", -1, -2);
			car.RearRightWheel = Wheel (bus, "RearRightWheel", 1, -2);
			car.FL = Obj ("FL", bus).transform;
			car.FR = Obj ("FR", bus).transform;
			car.RL = Obj ("RL", bus).transform;
			car.RR = Obj ("RR", bus).transform;
			At (Obj ("Arrow", bus), 0, 3, 0).AddComponent<Arrow> ();
			play.CameraFront[i] = At (Obj ("FrontCamera" + (i + 1), bus), 0, 1.5f, 2.5f).AddComponent<Camera> ();
			play.UserCar[i] = bus;
		}

		// Each canvas, image, text and bar on an object named after its field.
		MethodInfo add = typeof(GameObject).GetMethod ("AddComponent");
		// Each public field of PlayArea or GameOver whose type derives from Behaviour gets a new
		// object named after the field, carrying a component of that exact type from the generic
		// AddComponent closed over the field type. Array fields such as UserCar and CameraFront
		// fail the test and keep what was set above. levelcompleted is skipped because it is
		// pointed at PlayArea's LevelCompletedAlert below.
		foreach (FieldInfo f in typeof(PlayArea).GetFields ().Concat (typeof(GameOver).GetFields ()))
			if (typeof(Behaviour).IsAssignableFrom (f.FieldType) && f.Name != "levelcompleted")
				f.SetValue (f.DeclaringType == typeof(PlayArea) ? play : over, add.MakeGenericMethod (f.FieldType).Invoke (Obj (f.Name), null));
		// Wheel and Reverse are filled by that loop, so these lines must follow it. SteeringWheel
		// takes this position as its centre: a drag at (200, 300) gives angle 0, and one at (300,
		// 200) clamps to 30.
		play.Wheel.transform.position = new Vector3 (200, 200, 0);
		play.Wheel.gameObject.AddComponent<SteeringWheel> ();
		play.Reverse.gameObject.AddComponent<RectTransform> ();
		over.levelcompleted = play.LevelCompletedAlert;
		play.parkingbarshow = Obj ("parkingbarshow");
		play.locks = Enumerable.Range (1, 20).Select (i => Obj ("Lock" + i).AddComponent<RawImage> ()).ToArray ();
		play.StarsC = Enumerable.Range (1, 20).Select (i => Obj ("Star" + i).AddComponent<RawImage> ()).ToArray ();
		// starT is indexed by star count, 0 to 3. GameOver's stars drops the first, so its index 0
		// is OneStar.
		play.starT = new[] { Tex ("NoStar"), Tex ("OneStar"), Tex ("TwoStars"), Tex ("ThreeStars") };
		over.stars = play.starT.Skip (1).ToArray ();

		GameObject map = Obj ("MapCam");
		MapCamera mapCamera = map.AddComponent<MapCamera> ();
		mapCamera.MapCam = map.AddComponent<Camera> ();
		mapCamera.UserCar = play.UserCar.Select (bus => bus.transform).ToArray ();
		mapCamera.MyWidth = 0.2f;
		mapCamera.XX = 0.78f;
		mapCamera.YY = 0.02f;
		play.MapCam = map;

		string[] walls = { "CheckPoint", "CharacterPoint", "FinishPoint" };
		play.LevelCheckPoints = new Transform[20];
		for (int i = 0; i < 20; i++) {
			// Level i + 1 stands at starts[i, 0], -6.5, starts[i, 1] and is turned starts[i, 2]
			// degrees about y, so Level3 is at (-17.54, -6.5, -4.37) turned 90. Its walls are
			// tagged CheckPoint, CharacterPoint and FinishPoint at local z 10, 20 and 30.
			GameObject level = At (Obj ("Level" + (i + 1)), starts[i, 0], -6.5f, starts[i, 1]);
			level.transform.rotation = Quaternion.Euler (0, starts[i, 2], 0);
			for (int w = 0; w < 3; w++)
				At (Obj ("wall", level, walls[w]), 0, 0, 10 * (w + 1)).AddComponent<Collider> ();
			At (Obj ("Character", level), 3, 0, 20).AddComponent<InstantiateCharacter> ().CharacterName = "Passenger";
			// All 20 levels start inactive, so Host.Load does not wake their scripts and Frame
			// does not update them while they stay so. LevelCheckPoints[i] is level i + 1.
			level.SetActive (false);
			play.LevelCheckPoints[i] = level.transform;
		}

		GameObject traffic = Obj ("ALL_AI_CARS");
		for (int i = 1; i <= 8; i++) {
			// Eight lanes lie 10 apart on x, from -35 for i = 1 to 35 for i = 8. Each path's three
			// points lie 15, 30 and 45 ahead of its origin at z 60, with the AI car at z 55 and
			// its StopZone at 58.
			GameObject path = At (Obj ("Path" + i), i * 10 - 45, -6.5f, 60);
			for (int p = 1; p <= 3; p++)
				At (Obj ("Point" + p, path), 0, 0, p * 15);
			GameObject ai = At (Obj ("AI_Car" + i, traffic, "AICAR"), i * 10 - 45, -6.5f, 55);
			ai.AddComponent<Collider> ();
			AICar aiCar = ai.AddComponent<AICar> ();
			aiCar.MyCarRB = ai.AddComponent<Rigidbody> ();
			aiCar.FrontLeftWheel = Wheel (ai, "FrontLeftWheel", -1, 1);
			aiCar.FrontRightWheel = Wheel (ai, "FrontRightWheel", 1, 1);
			aiCar.RearLeftWheel = Wheel (ai, "RearLeftWheel", -1, -1);
			aiCar.RearRightWheel = Wheel (ai, "RearRightWheel", 1, -1);
			aiCar.pathGroup = path.transform;
			aiCar.ObjDistance = 2;
			aiCar.SpeedDistance = 6;
			GameObject zone = At (Obj ("StopZone" + i), i * 10 - 45, -6.5f, 58);
			zone.AddComponent<Collider> ();
			zone.AddComponent<TriggerAICar> ().AICarObject = ai;
		}
		GameObject building = At (Obj ("Building", null, "Building"), 10, -6.5f, 10);
		building.AddComponent<Collider> ();
		Obj ("Wing", building).AddComponent<Collider> ();
		At (Obj ("Pedestrian", null, "AICharacter"), -20, -6.5f, 58).AddComponent<Collider> ();
		Obj ("Add").AddComponent<GoogleMobileAdsDemoScript> ();
	}

	// forSound, with each of BGSound's AudioSources on a child named after its field.
	static void Sound ()
	{
		GameObject go = Obj ("forSound");
		BGSound sound = go.AddComponent<BGSound> ();
		// Any public AudioSource field of BGSound gets its own child named after the field, so
		// adding one to BGSound needs no change here.
		foreach (FieldInfo f in typeof(BGSound).GetFields ())
			if (f.FieldType == typeof(AudioSource))
				f.SetValue (sound, Obj (f.Name, go).AddComponent<AudioSource> ());
	}

	static WheelCollider Wheel (GameObject car, string name, float x, float z)
	{
		// Host.Move turns speed into rpm with this radius. One turn covers 2π × 0.5 ≈ 3.14, so 10
		// units per second forward gives about 191 rpm.
		WheelCollider wheel = At (Obj (name, car), x, 0, z).AddComponent<WheelCollider> ();
		wheel.radius = 0.5f;
		wheel.suspensionDistance = 0.2f;
		return wheel;
	}

	static GameObject Obj (string name, GameObject parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	static GameObject At (GameObject g, float x, float y, float z)
	{
		g.transform.localPosition = new Vector3 (x, y, z);
		return g;
	}

	static Texture Tex (string name) => new Texture { name = name };
}

using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// One test a job, in the order of the design's list.
public class Jobs : Session
{
	[Fact]
	public void LoadingOpensTheMenuFirstAndThePlayAreaOnceAControllerIsChosen ()
	{
		// With no saved PlayAreaScene, the loading scene moves on to the menu; the second run
		// differs only in PlayAreaScene being 1, which sends it to the play area instead.
		Open ("Loading");
		Assert.Contains ("[scene] Loading\n[scene] ChooseCar", Shown);
		PlayerPrefs.SetInt ("PlayAreaScene", 1);
		Open ("Loading");
		Assert.Contains ("[scene] Loading\n[scene] PlayArea", Shown);
	}

	[Fact]
	public void MenuShowsTheChooserGoesBackQuitsAndOpensTheControllers ()
	{
		// Play swaps the splash canvas for the bus chooser and back swaps them again; Exit prints
		// the quit line, and Next reaches the controller scene only after the 0.02 s wait.
		Open ("ChooseCar", "click SelectCar Play");
		Assert.Contains ("[canvas] ChooseBus on\n[canvas] Splash off", Shown);
		Do ("click SelectCar back", "click SelectCar Exit");
		Assert.Contains ("[canvas] ChooseBus off\n[canvas] Splash on", Shown);
		Assert.Contains ("[quit]", Shown);
		Do ("click SelectCar Next", "wait 0.02");
		Assert.Contains ("[scene] SelectController", Shown);
	}

	[Fact]
	public void BusButtonsAndArrowKeysWrapThroughTheFiveBuses ()
	{
		// MyCar is zero-based while the menu cameras are numbered from 1: stepping left from the
		// first bus wraps MyCar to 4 and turns on Bus5, and stepping right from there wraps back
		// to 0.
		Open ("ChooseCar", "click SelectCar getLeftHit");
		Assert.Equal (4, PlayerPrefs.GetInt ("MyCar"));
		Assert.Contains ("[camera] Bus5 on", Shown);
		Do ("click SelectCar getRightHit");
		Assert.Equal (0, PlayerPrefs.GetInt ("MyCar"));
		// The right arrow key acts like the right button, moving from bus 0 to bus 1, so the last
		// screen line is Bus2's camera.
		Do ("key right down", "wait 0.02");
		Assert.EndsWith ("[camera] Bus2 on", Shown.Trim ());
	}

	[Fact]
	public void MusicToggleStopsTheMusicAndMutesTheClickThenBringsBothBack ()
	{
		Open ("ChooseCar");
		// Shown is emptied so that the exact sequence below can be compared.
		Clear ();
		Do ("click SelectCar musicOnOff", "click SelectCar getRightHit");
		// The toggle's own click still plays before the music stops, but the bus change that
		// follows prints no ButtonClick line, which shows the click is muted; sound1 and
		// soundImage are both saved as 1 for the off state.
		Assert.Equal ("[audio] ButtonClick play\n[audio] BGMusic stop\n[image] Music texture MusicOff\n[camera] Bus1 off\n[camera] Bus2 on\n", Shown);
		Assert.Equal (1, PlayerPrefs.GetInt ("sound1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("soundImage"));
		Clear ();
		Do ("click SelectCar musicOnOff", "click SelectCar getRightHit");
		// Toggling back restores the music first, then the click plays again for the bus change,
		// and sound1 returns to 0.
		Assert.StartsWith ("[audio] BGMusic play\n[image] Music texture MusicOn\n[audio] ButtonClick play", Shown);
		Assert.Equal (0, PlayerPrefs.GetInt ("sound1"));
	}

	[Fact]
	public void LinksOpenTheirPages ()
	{
		Open ("ChooseCar", "click SelectCar rateusclick", "click SelectCar moregameclick", "click SelectCar PrivacyPolicyClick");
		// Each of the three buttons prints one url line; only the privacy link's full address is
		// pinned.
		Assert.Equal (3, Shown.Split ('\n').Count (l => l.StartsWith ("[url] http")));
		Assert.Contains ("[url] http://studio.example/Games_Privacy_policy.php", Shown);
	}

	[Fact]
	public void UnlockCheckThatAnswersSetsChooseCarAndShowsTheVideoAd ()
	{
		// Port 0 lets the system choose a free port. The listener plays an HTTP proxy that serves
		// one request: it reads at least one byte of it, without throwing if the stream ends, and
		// replies 200 with an empty body.
		TcpListener proxy = new TcpListener (IPAddress.Loopback, 0);
		proxy.Start ();
		Task answer = Task.Run (() => {
			using (TcpClient client = proxy.AcceptTcpClient ()) {
				client.GetStream ().ReadAtLeast (new byte[4096], 1, false);
				client.GetStream ().Write (Encoding.ASCII.GetBytes ("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
			}
		});
		System.Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port);
		try {
			Open ("ChooseCar", "click SelectCar UnlockCarClick", "wait 0.04");
		} finally {
			System.Environment.SetEnvironmentVariable ("http_proxy", null);
			proxy.Stop ();
		}
		Assert.Equal (1, PlayerPrefs.GetInt ("ChooseCar"));
		Assert.Contains ("[ad] interstitial YOUR_INTERSTITIAL_VIDEO_AD_UNIT_ID shown", Shown);
	}

	[Fact]
	public void OneAdObjectServesTheBannerAndReloadsInterstitialsAfterAFailedLevel ()
	{
		// The 0.1 s wait lets the banner appear in the menu; the Add object found here must be the
		// very same one after the play area has loaded.
		Open ("ChooseCar", "wait 0.1");
		Assert.Contains ("[ad] banner shown", Shown);
		GameObject first = GameObject.Find ("Add");
		// Five building hits 2.1 s apart each count, because repeat hits count only outside a
		// two-second window; the fifth fails the level, after which the ordinary interstitial
		// shows.
		Level (1, "hit UserCar1 Building", "wait 2.1", "hit UserCar1 Building", "wait 2.1", "hit UserCar1 Building",
			"wait 2.1", "hit UserCar1 Building", "wait 2.1", "hit UserCar1 Building", "wait 0.02");
		Assert.Same (first, GameObject.Find ("Add"));
		Assert.Contains ("[ad] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", Shown);
		Clear ();
		// Shown was cleared first, so both interstitials must appear again from the Add object's
		// own showI and showIV buttons.
		Do ("click Add showI", "click Add showIV");
		Assert.Contains ("[ad] interstitial YOUR_INTERSTITIAL_AD_UNIT_ID shown", Shown);
		Assert.Contains ("[ad] interstitial YOUR_INTERSTITIAL_VIDEO_AD_UNIT_ID shown", Shown);
	}

	[Fact]
	public void ControllerChoiceOpensThePlayAreaAndBackReturnsToTheMenu ()
	{
		// The joystick choice is saved as Controller 3 and leads to the play area through the
		// loading scene; back from the chooser leads to the menu, also through loading.
		Open ("SelectController", "click SelectController joystick", "wait 0.04");
		Assert.Equal (3, PlayerPrefs.GetInt ("Controller"));
		Assert.Contains ("[scene] Loading\n[scene] PlayArea", Shown);
		Open ("SelectController", "click SelectController back", "wait 0.04");
		Assert.Contains ("[scene] Loading\n[scene] ChooseCar", Shown);
	}

	[Fact]
	public void LevelSelectShowsUnlockedLevelsAndStarsAndIgnoresALockedLevel ()
	{
		// unlockLevel 2 should clear only the first two locks and leave Lock3 untouched; a
		// StarScore1 of 2 shows TwoStars, and the unplayed level 2 shows NoStar.
		PlayerPrefs.SetInt ("123456", 100);
		PlayerPrefs.SetInt ("unlockLevel", 2);
		PlayerPrefs.SetInt ("StarScore1", 2);
		Open ("PlayArea", "click MainCamera level3");
		Assert.Contains ("[image] Lock1 off\n[image] Lock2 off\n[image] Star1 texture TwoStars\n[image] Star2 texture NoStar\n", Shown);
		Assert.DoesNotContain ("Lock3", Shown);
		// Clicking the locked level 3 must change nothing: the select panel stays and ParkingPlace
		// keeps its default of 0.
		Assert.DoesNotContain ("[canvas] SelectLevel off", Shown);
		Assert.Equal (0, PlayerPrefs.GetInt ("ParkingPlace"));
	}

	[Fact]
	public void StartingALevelSetsCountdownPosePointsPassengersTrafficAndEngine ()
	{
		// The AI car is moved to the origin before the level starts, so the last check can show
		// that starting the level puts it back at its start point.
		Open ("SelectController", "click SelectController button", "wait 0.04", "move ALL_AI_CARS/AI_Car1 0 0 0", "click MainCamera level1", "wait 1.02");
		PlayArea play = Get<PlayArea> ("MainCamera");
		// The countdown opens at 01:15, that is 75 s; after the 1.02 s wait the seconds read 14 as
		// the last screen line.
		Assert.Contains ("[text] timerM 01\n[text] timerS 15", Shown);
		Assert.Contains ("[audio] CarEngine play", Shown);
		Assert.EndsWith ("[text] timerS 14", Shown.Trim ());
		Near (new Vector3 (-28.36f, -6.49f, 31.72f), play.UserCar[0].transform.position);
		// Only the first of the three checkpoints is active at the start.
		Assert.Equal (new[] { true, false, false }, play.Points.Select (p => p.gameObject.activeSelf));
		Assert.NotNull (GameObject.Find ("Level1/Character/Passenger(Clone)"));
		Near (new Vector3 (-35, -6.5f, 55), GameObject.Find ("ALL_AI_CARS/AI_Car1").transform.position);
	}

	[Fact]
	public void DrivingSetsTorquesSteersPlacesWheelsAndResets ()
	{
		PlayerPrefs.SetInt ("Controller", 2);
		CarDriver car = Level (1, "key up down", "key left down", "wait 0.02").UserCar[0].GetComponent<CarDriver> ();
		// Holding up gives 300 motor torque on the rear wheel and left gives a -30 steering angle;
		// the FL mesh is expected 0.2 below its wheel collider's transform.
		Assert.Equal (300, car.RearLeftWheel.motorTorque);
		Assert.Equal (-30, car.FrontLeftWheel.steerAngle);
		Near (car.FrontLeftWheel.transform.position - new Vector3 (0, 0.2f, 0), car.FL.position);
		Do ("key up up", "key left up", "wait 0.02");
		// With both keys released, the motor stops, the front wheel holds a brake torque of 20 and
		// the steering returns to 0.
		Assert.Equal ((0f, 20f, 0f), (car.RearLeftWheel.motorTorque, car.FrontRightWheel.brakeTorque, car.FrontLeftWheel.steerAngle));
		// After ReverseClick, the forward touch button drives backwards at -150, half the forward
		// torque.
		Do ("click MainCamera ReverseClick", "click UserCar1 touchDownForword", "wait 0.02");
		Assert.Equal (-150, car.RearRightWheel.motorTorque);
		// From near (-27, -6.5, 21) the reset puts the bus on the nearest reset point, (-28, -6.5,
		// 20), which is the first point drawn in ResetPathIsDrawnFromPointToPoint.
		Do ("move UserCar1 -27 -6.5 21", "click MainCamera ResetCar");
		Near (new Vector3 (-28, -6.5f, 20), car.transform.position);
	}

	[Fact]
	public void CheckpointsAndAFullParkingMeterLeadToTheFinish ()
	{
		// The first two steps of Finish pass the first checkpoint, so the target index moves from
		// 0 to 1.
		PlayArea play = Level (1, Finish.Take (2).ToArray ());
		Assert.Equal (1, play.ChangeTargetTransform);
		Do (Finish.Skip (2).ToArray ());
		// The parking meter appears at 0.05 and fills to 1.00; then the completed alert shows, and
		// ParkingPlace has advanced from 1 to 2.
		Assert.Contains ("[object] parkingbarshow on\n[bar] parkingbar 0.05", Shown);
		Assert.Contains ("[bar] parkingbar 1.00", Shown);
		Assert.Contains ("[canvas] LevelCompletedAlert on", Shown);
		Assert.Equal (2, PlayerPrefs.GetInt ("ParkingPlace"));
	}

	[Fact]
	public void EachCrashTakesAFifthOfLifeAndTheFifthFailsTheLevel ()
	{
		// Each counted hit takes 0.2 of life, so the first leaves 0.80 and the fourth 0.20; the
		// 2.1 s waits step past the two-second window, and buildings, the Wing and traffic all
		// hurt.
		Level (1, "hit UserCar1 Building", "wait 2.1", "hit UserCar1 Wing", "wait 2.1", "hit UserCar1 AI_Car1", "wait 2.1",
			"hit UserCar1 Building", "wait 2.1");
		Assert.Contains ("[bar] life 0.80\n", Shown);
		Assert.Contains ("[bar] life 0.20\n", Shown);
		Assert.DoesNotContain ("[canvas] LevelFailedAlert on", Shown);
		// The fifth hit empties the bar, the failed alert follows on the very next line, and time
		// is frozen with timeScale 0.
		Do ("hit UserCar1 Building", "wait 0.02");
		Assert.Contains ("[bar] life 0.00\n[canvas] LevelFailedAlert on", Shown);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void TimesUpFailsTheLevel ()
	{
		// A wait of 75.1 s passes the 75 s limit: the TimesUp image shows first, and the failed
		// alert comes only after a further 1.5 s, when the image is hidden again.
		Level (1, "wait 75.1");
		Assert.Contains ("[image] TimesUp on", Shown);
		Assert.DoesNotContain ("LevelFailedAlert on", Shown);
		Do ("wait 1.5");
		Assert.Contains ("[image] TimesUp off\n[canvas] LevelFailedAlert on", Shown);
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void AFastFinishEarnsThreeStarsCountsTheTimeAndUnlocksTheNextLevel ()
	{
		// Finish completes level 1 fast enough for three stars; the star image steps from OneStar,
		// with a sound, up to ThreeStars.
		Level (1, Finish);
		Assert.Equal (3, PlayerPrefs.GetInt ("StarScore1"));
		Assert.Contains ("[image] starsT texture OneStar\n[audio] StarSound play", Shown);
		Assert.Contains ("[image] starsT texture ThreeStars", Shown);
		Assert.Contains ("[text] YourTime 00:00\n", Shown);
		// The shown time counts up from 00:00 to the final seconds; the "00:0" prefix holds only
		// while scoresecond is a single digit.
		Assert.Contains ("[text] YourTime 00:0" + Get<GameOver> ("MainCamera").scoresecond + "\n", Shown);
		Assert.Equal (2, PlayerPrefs.GetInt ("unlockLevel"));
		// Reopening level select shows the newly saved ThreeStars for level 1.
		Do ("click MainCamera selectlevelclick");
		Assert.Contains ("[image] Star1 texture ThreeStars", Shown);
	}

	[Fact]
	public void PauseResumeRestartSelectHomeRetryAndNext ()
	{
		// Two seconds of play bring the countdown from 75 to 73; pause sets timeScale to 0, so the
		// next two seconds count nothing, and one second after resuming it reads 72.
		PlayArea play = Level (1, "wait 2", "click MainCamera PauseClick", "wait 2");
		Assert.Equal ((73, 0f), (play.i, Time.timeScale));
		Assert.Contains ("[canvas] Pause on", Shown);
		Do ("click MainCamera ResumeClick", "wait 1");
		Assert.Equal (72, play.i);
		Do (Finish.Take (6).Append ("wait 0.5").ToArray ());
		// Restart from the pause menu starts the countdown again, here at 74 after 1.5 s, and
		// clears the checkpoint index and the parking health.
		Do ("click MainCamera PauseClick", "click MainCamera RestartClick", "wait 1.5");
		Assert.Equal ((74, 0, 0f), (play.i, play.ChangeTargetTransform, play.health));
		Do (Finish);
		// Finishing advanced ParkingPlace to 2, so Retry sets it back to 1 and gives a fresh 75 s.
		Do ("click MainCamera RetryClick");
		Assert.Equal ((1, 75), (PlayerPrefs.GetInt ("ParkingPlace"), play.i));
		Do (Finish);
		// Next expects a countdown of 80 for the following level.
		Do ("click MainCamera NextLevelClick");
		Assert.Equal (80, play.i);
		Do ("click MainCamera selectlevelclick");
		Assert.Contains ("[canvas] SelectLevel on", Shown);
		PlayerPrefs.SetInt ("unlockLevel", 20);
		Do ("click MainCamera level20");
		Do (Finish);
		// At level 20, retry keeps ParkingPlace at 20, matching the rule in Rules that level 20
		// does not advance.
		Do ("click MainCamera RetryClick");
		Assert.Equal (20, PlayerPrefs.GetInt ("ParkingPlace"));
		Do ("click MainCamera HomeClick", "wait 0.04");
		Assert.Contains ("[scene] Loading\n[scene] ChooseCar", Shown);
	}

	[Fact]
	public void ChaseViewsFrontViewAndMinimapFollowTheChosenBus ()
	{
		// MyCar 2 selects UserCar[2], whose objects are named UserCar3.
		PlayerPrefs.SetInt ("MyCar", 2);
		Open ("PlayArea", "click MainCamera level1");
		PlayArea play = Get<PlayArea> ("MainCamera");
		Transform camera = play.transform, bus = play.UserCar[2].transform;
		// Before any frame the camera already faces the bus's direction; after one step it sits at
		// the chase position and looks straight at the bus.
		Near (bus.forward, camera.forward);
		Do ("wait 0.02");
		Near (new Vector3 (-28.36f, -5.69f, 34.22f), camera.position);
		Near ((bus.position - camera.position) * (1 / (bus.position - camera.position).magnitude), camera.forward);
		// The first CameraClick moves to a higher, closer view; two more clicks pass through
		// FrontCamera3 and return to the first view.
		Do ("click MainCamera CameraClick", "wait 0.02");
		Near (new Vector3 (-28.36f, -4.49f, 35.72f), camera.position);
		Do ("click MainCamera CameraClick", "click MainCamera CameraClick", "wait 0.02");
		Assert.Contains ("[camera] FrontCamera3 on\n[audio] ButtonClick play\n[camera] FrontCamera3 off", Shown);
		Near (new Vector3 (-28.36f, -5.69f, 34.22f), camera.position);
		Transform map = GameObject.Find ("UserCar3/MapCam").transform;
		Near (bus.position + new Vector3 (0, 25, 0), map.position);
		Assert.Equal (1280 * 0.2f / 720, map.GetComponent<Camera> ().rect.height, 3);
	}

	[Fact]
	public void MenuCamerasOrbitTheirBusAndTheHeaderScales ()
	{
		// After a second, the Bus1 view has moved around BusModel1 (its x is below 19) while
		// keeping the length of (0, -2, 8), about 8.25, and it still looks at the bus.
		Open ("ChooseCar", "wait 1");
		Transform view = GameObject.Find ("Bus1").transform, bus = GameObject.Find ("BusModel1").transform;
		Vector3 way = bus.position - view.position;
		Assert.Equal (new Vector3 (0, -2, 8).magnitude, way.magnitude, 3);
		Assert.True (view.position.x < 19);
		Near (way * (1 / way.magnitude), view.forward);
		Assert.Equal (1280, Get<RectTransform> ("Splash/Header").sizeDelta.x);
		Assert.Equal (120, Get<RectTransform> ("Splash/Header").sizeDelta.y, 3);
	}

	[Fact]
	public void ArrowPointsAtTheCurrentCheckpoint ()
	{
		// Entering the wall trigger advances the target to Points[1], and after the wait the arrow
		// on the bus faces that checkpoint.
		PlayArea play = Level (1, "enter UserCar1 wall", "wait 0.04");
		Transform arrow = GameObject.Find ("UserCar1/Arrow").transform;
		Vector3 way = play.Points[1].position - arrow.position;
		Near (way * (1 / way.magnitude), arrow.forward);
	}

	[Fact]
	public void TrafficFollowsItsPathAndStopsForTheBusAndPedestrians ()
	{
		// At (-38, -6.5, 71) the AI car steers 30 toward its path, with a motor torque of 20 and a
		// top speed of 5.
		Level (1, "move ALL_AI_CARS/AI_Car1 -38 -6.5 71", "wait 0.02");
		AICar car = Get<AICar> ("ALL_AI_CARS/AI_Car1");
		Assert.Equal (30, car.FrontLeftWheel.steerAngle, 3);
		Assert.Equal ((20f, 5f), (car.RearLeftWheel.motorTorque, car.topSpeed));
		// The bus entering the stop zone halts the car fully (brake 1000, all constraints frozen)
		// and sounds the horn; leaving releases the car and stops the horn.
		Do ("enter StopZone1 UserCar1");
		Assert.Equal ((false, 1000f, RigidbodyConstraints.FreezeAll),
			(car.run, car.RearLeftWheel.brakeTorque, car.GetComponent<Rigidbody> ().constraints));
		Assert.EndsWith ("[audio] Horn play", Shown.Trim ());
		Do ("exit StopZone1 UserCar1");
		Assert.Equal ((true, 0f, RigidbodyConstraints.None), (car.run, car.RearLeftWheel.brakeTorque, car.GetComponent<Rigidbody> ().constraints));
		Assert.EndsWith ("[audio] Horn stop", Shown.Trim ());
		// A pedestrian also stops the car but sounds no horn; while the pedestrian remains, the
		// bus leaving does not restart the car, and only the pedestrian's exit does.
		Do ("enter StopZone1 Pedestrian");
		Assert.False (car.run);
		Assert.EndsWith ("[audio] Horn stop", Shown.Trim ());
		Do ("enter StopZone1 UserCar1", "exit StopZone1 UserCar1");
		Assert.False (car.run);
		Assert.EndsWith ("[audio] Horn stop", Shown.Trim ());
		Do ("exit StopZone1 Pedestrian");
		Assert.True (car.run);
	}

	[Fact]
	public void ResetPathIsDrawnFromPointToPoint ()
	{
		// Lines run from each reset point to the next, with a 0.1 sphere at every endpoint after
		// the first; no line closes the loop from the last point back to the first.
		Open ("PlayArea", "gizmos");
		Assert.Equal ("[gizmo] line (-28.00, -6.50, 20.00) (-28.00, -6.50, -10.00)\n[gizmo] sphere (-28.00, -6.50, -10.00) 0.10\n"
			+ "[gizmo] line (-28.00, -6.50, -10.00) (10.00, -6.50, -10.00)\n[gizmo] sphere (10.00, -6.50, -10.00) 0.10\n"
			+ "[gizmo] line (10.00, -6.50, -10.00) (10.00, -6.50, 20.00)\n[gizmo] sphere (10.00, -6.50, 20.00) 0.10\n",
			Shown.Substring (Shown.IndexOf ("[gizmo]")));
	}
}

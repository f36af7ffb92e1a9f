/*
 * Pins the boundaries and branches that the job tests rest on: star thresholds, level unlocking,
 * crash counting, controller choice, steering, braking, reset placement, traffic and a failed
 * unlock request. Most cases set PlayerPrefs or a field directly, then either call one game method
 * or run a short list of steps. Theory rows hold the values on each side of a boundary.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class Rules : Session
{
	// Level 1 gives 75 s: three stars up to 55 s taken, two up to 64 s, then one.
	[Theory]
	[InlineData (55, 3)]
	[InlineData (56, 2)]
	[InlineData (64, 2)]
	[InlineData (65, 1)]
	public void StarsFollowTheTimeTaken (int taken, int stars)
	{
		// i holds the seconds left, so i = 75 - taken: taken 55 leaves i = 20 for three stars, 56
		// leaves 19 for two, and 65 leaves 10 for one.
		Level (1).i = 75 - taken;
		Get<GameOver> ("MainCamera").gameover ();
		Assert.Equal ((stars, stars), (PlayerPrefs.GetInt ("Stars"), PlayerPrefs.GetInt ("StarScore1")));
	}

	[Fact]
	public void TheSavedBestIsNeverLowered ()
	{
		// A saved best of 3 stays 3 even though a run with no time left earns one star.
		PlayerPrefs.SetInt ("StarScore1", 3);
		Level (1).i = 0;
		Get<GameOver> ("MainCamera").gameover ();
		Assert.Equal ((1, 3), (PlayerPrefs.GetInt ("Stars"), PlayerPrefs.GetInt ("StarScore1")));
	}

	[Theory]
	[InlineData (20, 20, 20, 20)]
	[InlineData (1, 5, 2, 5)]
	[InlineData (3, 3, 4, 4)]
	public void LevelUpAdvancesTheLevelAndUnlocksOnlyANewOne (int place, int unlocked, int nextPlace, int nextUnlocked)
	{
		// Rows: at level 20 nothing moves; from 1 with 5 unlocked, only the place advances; from 3
		// with 3 unlocked, both advance to 4.
		Open ("PlayArea");
		PlayerPrefs.SetInt ("ParkingPlace", place);
		PlayerPrefs.SetInt ("unlockLevel", unlocked);
		Get<PlayArea> ("MainCamera").levelUpValueSet ();
		Assert.Equal ((nextPlace, nextUnlocked), (PlayerPrefs.GetInt ("ParkingPlace"), PlayerPrefs.GetInt ("unlockLevel")));
	}

	[Fact]
	public void OnlyBuildingsAndTrafficHurtAndHitsWithinTwoSecondsCountOnce ()
	{
		// A pedestrian hit does not count; the traffic hit 1 s after the building hit falls inside
		// two seconds, so life is 0.8, and the Wing hit 2.1 s after the first counts again.
		PlayArea play = Level (1, "hit UserCar1 Pedestrian", "wait 0.02");
		Assert.Equal (0, play.aLife);
		Do ("hit UserCar1 Building", "wait 1", "hit UserCar1 AI_Car2", "wait 0.9");
		Assert.Equal ((1, 0.8f), (play.aLife, play.life.size));
		Do ("wait 0.2", "hit UserCar1 Wing", "wait 0.02");
		Assert.Equal (2, play.aLife);
	}

	[Fact]
	public void MovingInsideTheStopResetsTheMeter ()
	{
		PlayArea play = Level (1, Finish.Take (6).Append ("wait 0.5").ToArray ());
		Assert.True (play.parkingbar.size > 0);
		// Moving the bus while it is inside the stop empties the meter and health and hides the
		// meter, but the checkpoint index stays at 1.
		Do ("move UserCar1 -28.36 -6.49 11.72 0 0 -3", "wait 1");
		Assert.Equal ((0f, 0f, 1), (play.parkingbar.size, play.health, play.ChangeTargetTransform));
		Assert.False (play.parkingbarshow.activeSelf);
	}

	[Theory]
	[InlineData (0, true, false, false)]
	[InlineData (1, false, false, false)]
	[InlineData (2, false, true, false)]
	[InlineData (3, false, false, true)]
	public void ControllerChoosesTheSteeringControls (int controller, bool wheel, bool buttons, bool joystick)
	{
		// Rows: 0 enables the wheel; 1 enables none of these three (TiltSteersAFrameLate uses it
		// for tilt); 2 enables the left and right buttons; 3 shows the joystick.
		PlayerPrefs.SetInt ("Controller", controller);
		Open ("PlayArea");
		PlayArea play = Get<PlayArea> ("MainCamera");
		Assert.Equal ((wheel, buttons, buttons, joystick), (play.Wheel.enabled, play.Left.enabled, play.Right.enabled, play.Joystick.activeSelf));
	}

	[Theory]
	[InlineData (0, "Wheel", 100, 300, -30)]
	[InlineData (3, "Joystick/Stick", 1150, 150, 20)]
	public void WheelAndStickSteerByTheDragAndCentreOnRelease (int controller, string control, int x, int y, float angle)
	{
		PlayerPrefs.SetInt ("Controller", controller);
		CarDriver car = Level (1, "wait 0.02").UserCar[0].GetComponent<CarDriver> ();
		Assert.Equal (0, car.FrontLeftWheel.steerAngle);
		// Dragging the wheel to (100, 300) steers -30 and the stick to (1150, 150) steers 20;
		// after release both return the steering to 0.
		Do ("drag " + control + " " + x + " " + y, "wait 0.06");
		Assert.Equal (angle, car.FrontLeftWheel.steerAngle, 3);
		Do ("release " + control, "wait 0.06");
		Assert.Equal (0, car.FrontRightWheel.steerAngle);
	}

	[Fact]
	public void TiltSteersAFrameLate ()
	{
		PlayerPrefs.SetInt ("Controller", 1);
		// A tilt of 0.5 leaves the steering at 0 after the first 0.02 s step and gives 25 after
		// the next.
		CarDriver car = Level (1, "tilt 0.5", "wait 0.02").UserCar[0].GetComponent<CarDriver> ();
		Assert.Equal (0, car.FrontLeftWheel.steerAngle);
		Do ("wait 0.02");
		Assert.Equal (25, car.FrontLeftWheel.steerAngle);
	}

	[Fact]
	public void ReverseBrakesWhileRollingForwardAndDrivesOnceStopped ()
	{
		// Reverse while the bus still rolls forward brakes at 50 with no motor; once the bus is
		// placed at rest, the same key drives at -150 with no brake.
		CarDriver car = Level (1, "move UserCar1 -28.36 -6.49 31 0 0 -2", "key down down", "wait 0.02").UserCar[0].GetComponent<CarDriver> ();
		Assert.Equal ((50f, 0f), (car.RearLeftWheel.brakeTorque, car.RearLeftWheel.motorTorque));
		Do ("move UserCar1 -28.36 -6.49 31", "wait 0.02");
		Assert.Equal ((0f, -150f), (car.RearLeftWheel.brakeTorque, car.RearLeftWheel.motorTorque));
	}

	[Fact]
	public void BrakeButtonOverridesDriveAndTopSpeedCutsTheMotor ()
	{
		// The brake button overrides held drive: the motor keeps 300 but a 50 brake applies; with
		// the brake released and the bus placed at speed, the motor is cut and a 30 brake applies.
		CarDriver car = Level (1, "key up down", "click UserCar1 touchDownBack", "wait 0.02").UserCar[0].GetComponent<CarDriver> ();
		Assert.Equal ((300f, 50f), (car.FrontLeftWheel.motorTorque, car.FrontLeftWheel.brakeTorque));
		Do ("click UserCar1 touchUpBack", "move UserCar1 -28.36 -6.49 31 0 0 -90", "wait 0.02");
		Assert.Equal ((0f, 30f), (car.FrontLeftWheel.motorTorque, car.FrontLeftWheel.brakeTorque));
	}

	// The last point faces the first; the ResetPoints object itself is no point.
	[Theory]
	[InlineData (-27, -9, -28, -10, 1, 0)]
	[InlineData (11, 21, 10, 20, -1, 0)]
	[InlineData (1, 1, 10, -10, 0, 1)]
	public void ResetPutsTheBusOnTheNearestPointFacingTheNext (float x, float z, float px, float pz, float fx, float fz)
	{
		// Reset points are (-28, 20), (-28, -10), (10, -10) and (10, 20) in x and z; from (1, 1)
		// the nearest is (10, -10), about 14.2 away, so the bus faces (10, 20) along +z.
		Transform bus = Level (1, "move UserCar1 " + x + " -6.5 " + z, "click MainCamera ResetCar").UserCar[0].transform;
		Near (new Vector3 (px, -6.5f, pz), bus.position);
		Near (new Vector3 (fx, 0, fz), bus.forward);
	}

	[Fact]
	public void TrafficWrapsToItsFirstPointAndSlowsNearPoints ()
	{
		Level (1);
		AICar car = Get<AICar> ("ALL_AI_CARS/AI_Car1");
		// From the third path point, reaching (-35, -6.5, 104) wraps the index to 0 with top speed
		// 5; placed there while moving, top speed rises to 7 with a 30 brake and -1 motor torque.
		car.curentObj = 2;
		Do ("move ALL_AI_CARS/AI_Car1 -35 -6.5 104", "wait 0.02");
		Assert.Equal ((0, 5f), (car.curentObj, car.topSpeed));
		Do ("move ALL_AI_CARS/AI_Car1 -35 -6.5 104 0 0 3", "wait 0.02");
		Assert.Equal ((7f, -1f, 30f), (car.topSpeed, car.RearLeftWheel.motorTorque, car.RearLeftWheel.brakeTorque));
	}

	[Fact]
	public void TrafficStillForFifteenSecondsIsPutBack ()
	{
		// A car left still at the origin has not moved after 15.1 s, yet after another 15 s it is
		// back at (-35, -6.5, 55).
		Level (1, "move ALL_AI_CARS/AI_Car1 0 -6.5 0", "wait 15.1");
		Transform car = GameObject.Find ("ALL_AI_CARS/AI_Car1").transform;
		Near (new Vector3 (0, -6.5f, 0), car.position);
		Do ("wait 15");
		Near (new Vector3 (-35, -6.5f, 55), car.position);
	}

	[Fact]
	public void UnlockCheckThatFailsDoesNothing ()
	{
		TcpListener closed = new TcpListener (IPAddress.Loopback, 0);
		closed.Start ();
		closed.Stop ();
		Environment.SetEnvironmentVariable ("http_proxy", "http://127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
		try {
			Open ("ChooseCar", "click SelectCar UnlockCarClick", "wait 0.04");
		} finally {
			Environment.SetEnvironmentVariable ("http_proxy", null);
		}
		Assert.Equal (0, PlayerPrefs.GetInt ("ChooseCar"));
		Assert.DoesNotContain ("[ad] interstitial", Shown);
	}

	[Fact]
	public void EnginePitchRisesWithTheBusSpeed ()
	{
		// Every bus writes CurentSpeed each frame; the last in update order, UserCar5, is the one heard.
		PlayerPrefs.SetInt ("MyCar", 4);
		// Placing UserCar5 moving this way gives an engine pitch of 1.3.
		Level (1, "move UserCar5 -28.36 -6.49 31 0 0 -25", "wait 0.06");
		Assert.Equal (1.3f, Get<AudioSource> ("forSound/CarEngine").pitch, 3);
	}
}

using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from cleared prefs and input, loads its scene afresh through the example's
// builders and drives it with the console host's commands; what the screen shows is collected.
public abstract class Session : IDisposable
{
	readonly StringWriter screen = new StringWriter ();

	// Level 1 played with UserCar1: the checkpoint, the bus stop entered moving, the stop that fills
	// the meter, then the finish.
	protected static readonly string[] Finish = {
		"enter UserCar1 wall", "wait 0.1",
		"move UserCar1 -28.36 -6.49 11.72 0 0 -3", "enter UserCar1 wall", "wait 0.1",
		"move UserCar1 -28.36 -6.49 11.72", "wait 1.5",
		"enter UserCar1 wall", "wait 3" };

	static Session () => Scenes.Register ();

	protected Session ()
	{
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1;
		foreach (string key in new[] { "up", "down", "left", "right" })
			Host.Key (key, false);
		Host.Tilt (0);
		Host.Output = screen;
	}

	public void Dispose () => Assert.DoesNotContain ("error:", Shown);

	protected string Shown => screen.ToString ();

	protected void Clear () => screen.GetStringBuilder ().Clear ();

	protected void Open (string scene, params string[] commands)
	{
		Host.Load (scene);
		Host.Frame (0.02f);
		Do (commands);
	}

	protected void Do (params string[] commands)
	{
		foreach (string command in commands)
			Program.Do (command);
	}

	// The play area with level N started and one frame run.
	protected PlayArea Level (int level, params string[] commands)
	{
		Open ("PlayArea", "click MainCamera level" + level, "wait 0.02");
		Do (commands);
		return Get<PlayArea> ("MainCamera");
	}

	protected static T Get<T> (string path) => GameObject.Find (path).GetComponent<T> ();

	protected static void Near (Vector3 expected, Vector3 actual) => Assert.True (Vector3.Distance (expected, actual) < 0.01f, expected + " != " + actual);
}

// The console host: loads the game's first scene, then passes on the player's commands, one a line.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Scenes.Register ();
		Host.Load ("Loading");
		// One 0.02 s frame runs before the first command is read, so the Loading scene's scripts
		// have had their first Update before any input arrives.
		Host.Frame (0.02f);
		string line;
		// Reading stops at the end of input, at a line that is just quit once trimmed, or when the
		// game sets HasQuit.
		while (!Host.HasQuit && (line = Console.ReadLine ()) != null && line.Trim () != "quit")
			Do (line);
	}

	// One command; a fault prints "error: ..." and the reading goes on.
	public static void Do (string line)
	{
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Words are split on spaces and empty ones are dropped. A blank line, or one whose first
		// word starts with #, is skipped.
		if (w.Length == 0 || w[0].StartsWith ("#"))
			return;
		try {
			switch (w[0]) {
			case "click": Host.Click (w[1], w[2]); break;
			case "key": Host.Key (w[1], w[2] == "down"); break;
			case "tilt": Host.Tilt (F (w[1])); break;
			case "drag": Host.Drag (w[1], F (w[2]), F (w[3])); break;
			case "release": Host.Release (w[1]); break;
			// A velocity is read from words 5 to 7 when there are more than five words. Without it
			// the object moves with zero velocity.
			case "move": Host.Move (w[1], V (w, 2), w.Length > 5 ? V (w, 5) : Vector3.zero); break;
			case "enter": Host.Enter (w[1], w[2]); break;
			case "exit": Host.Exit (w[1], w[2]); break;
			case "hit": Host.Hit (w[1], w[2]); break;
			case "wait": Host.Run (F (w[1])); break;
			case "gizmos": Host.DrawGizmos (); break;
			case "inspect": Host.Inspect (w[1]); break;
			case "prefs": Host.Prefs (); break;
			default: throw new ArgumentException ("unknown command " + w[0]);
			}
		} catch (Exception e) {
			Host.Output.WriteLine ("error: " + e.Message);
		}
	}

	/// <summary>
	/// Invariant culture, so 0.5 reads the same under any locale.
	/// </summary>
	static float F (string s) => float.Parse (s, CultureInfo.InvariantCulture);

	static Vector3 V (string[] w, int i) => new Vector3 (F (w[i]), F (w[i + 1]), F (w[i + 2]));
}

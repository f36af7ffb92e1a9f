// Stand-in for the Unity engine: time, input, saved preferences, the application, resources and
// web requests.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get; set; } = 1;

		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		RightArrow = 275,
		LeftArrow = 276
	}

	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string> ();
		internal static HashSet<KeyCode> coming = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();

		public static Vector3 acceleration { get; internal set; }

		public static bool GetKey (string name) => held.Contains (name);

		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
	}

	// Kept in memory for one run.
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int> (StringComparer.Ordinal);

		public static int GetInt (string key) => values.TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value) => values[key] = value;

		public static void DeleteAll () => values.Clear ();
	}

	public static class Application
	{
		public static void LoadLevel (string name) => Host.pending = name;

		public static void OpenURL (string url) => Host.Say ("[url] " + url);

		public static void Quit ()
		{
			Host.Say ("[quit]");
			Host.HasQuit = true;
		}
	}

	public static class Screen
	{
		public static int width => 1280;

		public static int height => 720;
	}

	public static class Resources
	{
		// There is no asset database: a blank object of that name, outside the scene, stands for the art.
		public static Object Load (string path) => new GameObject (path, false);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WWW
	{
		// A real GET of url, through the http_proxy setting when there is one; error is null on a 2xx answer.
		public WWW (string url)
		{
			string proxy = Environment.GetEnvironmentVariable ("http_proxy");
			HttpClientHandler handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty (proxy) };
			if (handler.UseProxy)
				handler.Proxy = new WebProxy (proxy);
			using (HttpClient client = new HttpClient (handler) { Timeout = TimeSpan.FromSeconds (10) })
				try {
					HttpResponseMessage answer = client.GetAsync (url).GetAwaiter ().GetResult ();
					error = answer.IsSuccessStatusCode ? null : (int)answer.StatusCode + " " + answer.ReasonPhrase;
				} catch (Exception e) {
					error = e.Message;
				}
		}

		public string error { get; }
	}
}

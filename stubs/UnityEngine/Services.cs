// Stand-in for the Unity engine's static services (Time, Input, Camera, Screen, Application, Debug,
// PlayerPrefs): game time is simulated by Engine, PlayerPrefs are kept in a text file in the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		static double now;

		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1;

		public static int frameCount { get; internal set; }

		public static float time {
			get { return (float)now; }
			internal set { now = value; }
		}
	}

	public enum KeyCode
	{
		Space
	}

	public static class Input
	{
		internal static bool mouseUp;
		internal static KeyCode? keyDown;

		public static Vector3 mousePosition { get; internal set; }

		/// <summary>
		/// Only button 0 can report a release here; Unity also tracks buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonUp (int button)
		{
			return button == 0 && mouseUp;
		}

		public static bool GetKeyDown (KeyCode key)
		{
			return keyDown == key;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 720 by 1280 in this stub; Unity reports the real screen or window size.
		/// </summary>
		public static int width {
			get { return 720; }
		}

		public static int height {
			get { return 1280; }
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The camera on the active object tagged MainCamera.</summary>
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag ("MainCamera").Select (o => o.GetComponent<Camera> ()).FirstOrDefault (); }
		}

		float UnitsPerPixel {
			get { return 2 * orthographicSize / Screen.height; }
		}

		public Vector3 ScreenToWorldPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 (c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3 ((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public static class Application
	{
		/// <summary>The game runs as in the editor's play mode.</summary>
		public static bool isEditor {
			get { return true; }
		}

		/// <summary>
		/// Only logs the URL; Unity opens it in the system's browser or handler.
		/// </summary>
		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL " + url);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values {
			get {
				if (values == null)
					values = File.Exists (FileName) ? File.ReadAllLines (FileName).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
				return values;
			}
		}

		public static bool HasKey (string key)
		{
			return Values.ContainsKey (key);
		}

		public static int GetInt (string key)
		{
			int value;
			return HasKey (key) && int.TryParse (Values [key], out value) ? value : 0;
		}

		public static string GetString (string key)
		{
			return HasKey (key) ? Values [key] : string.Empty;
		}

		public static void SetInt (string key, int value)
		{
			SetString (key, value.ToString ());
		}

		public static void SetString (string key, string value)
		{
			Values [key] = value;
			// Writes the file on every set; Unity keeps changes in memory until PlayerPrefs.Save
			// or quitting.
			Save ();
		}

		public static void DeleteAll ()
		{
			Values.Clear ();
			Save ();
		}

		static void Save ()
		{
			File.WriteAllLines (FileName, Values.Select (p => p.Key + "\t" + p.Value));
		}
	}
}

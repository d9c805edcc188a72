// Stand-in for the engine's value types and static services: vectors, colours, Mathf, Random, Time,
// Input, Camera, PlayerPrefs (in memory), Application, Debug, Screen, Resources and the inspector
// attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2 (0, 0); } }

		public static implicit operator Vector3 (Vector2 v) {
			return new Vector3 (v.x, v.y, 0);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y) : this (x, y, 0) {
		}

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
		public static Vector3 one { get { return new Vector3 (1, 1, 1); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		/// <summary>Equal within 1e-5, as the engine compares vectors.</summary>
		public static bool operator == (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return d.x * d.x + d.y * d.y + d.z * d.z < 1e-10f;
		}

		public static bool operator != (Vector3 a, Vector3 b) {
			return !(a == b);
		}

		public override bool Equals (object other) {
			return other is Vector3 && this == (Vector3)other;
		}

		public override int GetHashCode () {
			return 0;
		}

		public override string ToString () {
			return "(" + x + ", " + y + ", " + z + ")";
		}
	}

	public struct Quaternion {
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b) : this (r, g, b, 1) {
		}

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color operator + (Color x, Color y) {
			return new Color (x.r + y.r, x.g + y.g, x.b + y.b, x.a + y.a);
		}

		public static Color operator - (Color x, Color y) {
			return new Color (x.r - y.r, x.g - y.g, x.b - y.b, x.a - y.a);
		}

		public override string ToString () {
			return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")";
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf {
		public static float Lerp (float a, float b, float t) {
			t = Math.Max (0, Math.Min (1, t));
			return a + (b - a) * t;
		}
	}

	public static class Random {
		/// <summary>max is excluded.</summary>
		public static int Range (int min, int max) {
			return Host.random.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)Host.random.NextDouble () * (max - min);
		}
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts a fixed 0.02 s in this stub, and time is frame × 0.02, so 50 frames
		/// make 1 s; Unity measures real time instead.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return (float)(Host.frame * 0.02); } }
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown (KeyCode key) {
			return Host.keysDown.Contains (key);
		}
	}

	public class Camera : Behaviour {
		static Camera mainCamera;

		public static Camera main { get { return mainCamera ?? (mainCamera = new Camera ()); } }

		/// <summary>The screen and the world share coordinates here.</summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) {
			return position;
		}
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int> ();

		public static int GetInt (string key) {
			return GetInt (key, 0);
		}

		public static int GetInt (string key, int defaultValue) {
			int value;
			return prefs.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			prefs [key] = value;
		}

		public static bool HasKey (string key) {
			return prefs.ContainsKey (key);
		}

		public static void DeleteKey (string key) {
			prefs.Remove (key);
		}
	}

	public static class Application {
		public static string productName { get; internal set; }
		public static string identifier { get; internal set; }
		public static string companyName { get; internal set; }

		/// <summary>
		/// Both only add a line to Host.Log, unlike Unity, which opens the link or quits the
		/// player.
		/// </summary>
		public static void OpenURL (string url) {
			Host.Log.Add ("OpenURL " + url);
		}

		public static void Quit () {
			Host.Log.Add ("Quit");
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Host.Log.Add (message?.ToString ());
		}
	}

	public static class Screen {
		/// <summary>
		/// A fixed 720 × 1280, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Resources {
		public static void UnloadUnusedAssets () {
		}
	}

	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute {
		public HeaderAttribute (string header) {
		}
	}

	public class SpaceAttribute : Attribute {
	}

	public class HideInInspectorAttribute : Attribute {
	}
}

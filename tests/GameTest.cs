using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from a reset host with the example's build list and scene builders.</summary>
public abstract class GameTest : System.IDisposable {
	protected GameTest () {
		Scenes.Setup ();
	}

	/// <summary>No script threw while the test ran.</summary>
	public virtual void Dispose () {
		Assert.DoesNotContain (Host.Log, l => l.StartsWith ("Exception"));
	}

	/// <summary>Loads the first scene and runs its first frame, so the managers are up as when later scenes load.</summary>
	protected static void Boot () {
		Host.Load (Scenes.BuildList [0]);
		Host.Frame ();
	}

	/// <summary>Loads a scene built by build and runs its first frame.</summary>
	protected static void Open (string scene, System.Action build = null) {
		if (build != null)
			Host.Builder (scene, build);
		Host.Load (scene);
		Host.Frame ();
	}

	protected static GameObject Put (string name, float x, float y, Transform parent = null, bool active = true) {
		GameObject go = Scenes.Obj (name, parent, active);
		go.transform.position = new Vector3 (x, y);
		return go;
	}

	/// <summary>A sprite of this alpha, with a trigger box that is on or off, or none (null).</summary>
	protected static GameObject Sprite (string name, float x, float y, float alpha, bool? collider, Transform parent = null, bool active = true) {
		GameObject go = Put (name, x, y, parent, active);
		go.AddComponent<SpriteRenderer> ().color = new Color (1, 1, 1, alpha);
		if (collider != null)
			go.AddComponent<BoxCollider2D> ().enabled = collider.Value;
		return go;
	}

	/// <summary>A tool that pulses once armed, and is locked (collider off) until then.</summary>
	protected static T Tool<T> (string name, float x, float y, bool armed, Transform parent = null) where T : Component {
		GameObject go = Sprite (name, x, y, 1, armed, parent);
		go.AddComponent<BlinkAnimation> ().enabled = armed;
		return go.AddComponent<T> ();
	}

	/// <summary>A handle dragged by the pointer, armed or locked, whose child 2 above it does the work.</summary>
	protected static GameObject Handle (string handle, string child, float x, bool armed = false) {
		return Sprite (child, x, -4, 1, true, Tool<MoveTool> (handle, x, -6, armed).transform);
	}

	/// <summary>Where the feet are, and the offset that puts a handle's child on a spot.</summary>
	protected static readonly Vector3 Foot1 = new Vector3 (0, 0), Foot2 = new Vector3 (3, 0), Below = new Vector3 (0, -2);

	/// <summary>An overlay pair, one on each foot.</summary>
	protected static GameObject[] Pair (string name, float alpha, bool active) {
		return new [] { Sprite (name + "1", 0, 0, alpha, null, null, active), Sprite (name + "2", 3, 0, alpha, null, null, active) };
	}

	/// <summary>Three blank placeholder sprites, named name0 to name2.</summary>
	protected static Sprite[] Sprites (string name) {
		return Enumerable.Range (0, 3).Select (i => new Sprite { name = name + i }).ToArray ();
	}

	/// <summary>The level's progress bar: an empty fill Image under a "Bar" object.</summary>
	protected static Image Bar () {
		Image fill = Put ("BarFill", 0, 9, Put ("Bar", 0, 9).transform).AddComponent<Image> ();
		fill.fillAmount = 0;
		return fill;
	}

	protected static Button Next () {
		Button next = Scenes.Btn ("NextButton", null, null);
		next.interactable = false;
		return next;
	}

	protected static bool Armed (string tool) {
		return Find (tool).GetComponent<BoxCollider2D> ().enabled;
	}

	protected static float Fill () {
		return Find ("BarFill").GetComponent<Image> ().fillAmount;
	}

	/// <summary>Presses the tool where it rests, drags it onto each stop and holds it there, then releases.</summary>
	protected static void Drag (string tool, int hold, params Vector3[] stops) {
		Host.Press (Find (tool).transform.position);
		Host.Frame ();
		foreach (Vector3 stop in stops) {
			Host.MoveTo (stop);
			Host.Frames (hold);
		}
		Host.Release ();
		Host.Frame ();
	}

	protected static GameObject Find (string name) {
		return Host.Find (name);
	}

	protected static void Click (string button) {
		Host.Click (Find (button).GetComponent<Button> ());
	}

	protected static void Key () {
		Host.PressKey (KeyCode.Escape);
		Host.Frame ();
	}

	protected static int Pref (string key) {
		return PlayerPrefs.GetInt (key, -1);
	}

	protected static string Scene () {
		return SceneManager.GetActiveScene ().name;
	}

	protected static string Banner () {
		return Host.Log.Last (l => l.StartsWith ("AdMob banner"));
	}

	protected static bool Logged (string line) {
		return Host.Log.Contains (line);
	}
}

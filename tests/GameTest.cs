using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from a reset host with the example's build list and scene builders.</summary>
public abstract class GameTest {
	protected GameTest () {
		Scenes.Setup ();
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
		return System.Linq.Enumerable.Last (Host.Log, l => l.StartsWith ("AdMob banner"));
	}

	protected static bool Logged (string line) {
		return Host.Log.Contains (line);
	}
}

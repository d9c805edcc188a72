// Stand-in for the engine's scene manager: loads take effect at the end of the frame (Host.Frame),
// when Host's builder for the scene creates its objects.
using System;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; }
		public int buildIndex { get; }

		public Scene (string name, int buildIndex) {
			this.name = name;
			this.buildIndex = buildIndex;
		}
	}

	public enum LoadSceneMode {
		Single
	}

	public static class SceneManager {
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static int sceneCountInBuildSettings { get { return Host.buildList.Count; } }

		public static void LoadScene (string sceneName) {
			Host.pendingScene = sceneName;
		}

		public static void LoadScene (int sceneBuildIndex) {
			LoadScene (Host.buildList [sceneBuildIndex]);
		}

		/// <summary>The switch happens at the end of the first frame in which allowSceneActivation is true.</summary>
		public static AsyncOperation LoadSceneAsync (string sceneName) {
			AsyncOperation operation = new AsyncOperation { sceneName = sceneName };
			Host.pendingAsync.Add (operation);
			return operation;
		}

		public static Scene GetActiveScene () {
			return Host.activeScene;
		}

		/// <summary>buildIndex is -1 unless the scene is the loaded one.</summary>
		public static Scene GetSceneByName (string name) {
			return new Scene (name, name == Host.activeScene.name ? Host.activeScene.buildIndex : -1);
		}

		internal static void Loaded (Scene scene) {
			sceneLoaded?.Invoke (scene, LoadSceneMode.Single);
		}

		internal static void Clear () {
			sceneLoaded = null;
		}
	}
}

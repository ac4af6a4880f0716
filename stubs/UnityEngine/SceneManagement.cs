// Stand-in for the engine's scene manager: a load happens at the end of the frame, through the host's builder for that scene.
using System;

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single, Additive }

	public struct Scene {
		public string name { get; internal set; }
	}

	public static class SceneManager {
		internal static string active = "";
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene { name = active }; }

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { Host.LoadScene(sceneName, mode); }

		internal static void Loaded(string name, LoadSceneMode mode) {
			if (sceneLoaded != null) sceneLoaded(new Scene { name = name }, mode);
		}

		internal static void Reset() {
			active = "";
			sceneLoaded = null;
		}
	}
}

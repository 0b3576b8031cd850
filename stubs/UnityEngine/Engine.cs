// Stand-in for the Unity engine (not rebuilt here): scene loading and the frame loop, which the
// host drives one Frame call at a time.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Engine {
		// Builds the objects of the scene named; set by the host.
		public static Action<string> sceneBuilder;

		public static void Frame(float deltaTime) {
			if (SceneManager.pending != null) {
				string scene = SceneManager.pending;
				SceneManager.pending = null;
				foreach (GameObject g in GameObject.all.ToArray())
					if (g.transform.parent == null) g.Destroy();
				SceneManager.active = scene;
				sceneBuilder(scene);
			}
			Time.deltaTime = deltaTime;
			Input.Advance();
			Run("Awake", 0);
			Run("Start", 1);
			Run("Update", 2);
			LeanTween.Advance();
		}

		// Calls the method on each active behaviour at this stage, from a list taken first.
		static void Run(string method, int stage) {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject g in GameObject.all)
				if (g.activeInHierarchy) behaviours.AddRange(g.GetComponents<MonoBehaviour>());
			foreach (MonoBehaviour b in behaviours) {
				if (b.destroyed || !b.gameObject.activeInHierarchy || b.stage != stage) continue;
				if (stage < 2) b.stage++;
				MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(b, null);
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public readonly string name;

		internal Scene(string name) { this.name = name; }
	}

	// A load takes effect at the next frame, so the active scene is still the one being left.
	public static class SceneManager {
		internal static string active = "", pending;

		public static void LoadScene(string sceneName) { pending = sceneName; }
		public static Scene GetActiveScene() { return new Scene(active); }
	}
}

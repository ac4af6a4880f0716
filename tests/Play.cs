using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Every test starts from an empty engine, as a scene would, and drives the scripts through its frames.
public abstract class Play {
	protected Play () {
		Host.Reset ();
	}

	protected static GameObject Make (string name, GameObject parent = null, bool active = true) {
		var g = new GameObject (name);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		g.SetActive (active);
		return g;
	}

	protected static T Add<T> (string name) where T : Component {
		return Make (name).AddComponent<T> ();
	}

	// A parent with count children named 0, 1, 2…, the first one active.
	protected static GameObject Pages (string name, int count) {
		var g = Make (name);
		for (int i = 0; i < count; i++) {
			Make (i.ToString (), g, i == 0);
		}
		return g;
	}

	protected static bool On (GameObject g, int child) {
		return g.transform.GetChild (child).gameObject.activeSelf;
	}

	protected static string Scene () {
		return SceneManager.GetActiveScene ().name;
	}

	protected static void Until (System.Func<bool> done, float seconds = 5) {
		for (int frame = 0; !done (); frame++) {
			Assert.True (frame < seconds * 60, "timed out");
			Host.Frame ();
		}
	}

	protected static Camera MainCamera (Vector3 position, Vector3 euler = default (Vector3)) {
		var c = Add<Camera> ("Main Camera");
		c.tag = "MainCamera";
		c.transform.position = position;
		c.transform.rotation = Quaternion.Euler (euler);
		return c;
	}

	// Button 0 down for a frame and up the next, at a screen point.
	protected static void Click (Vector3 screen) {
		Host.SetMouse (screen, true);
		Host.Frame ();
		Host.SetMouse (screen, false);
		Host.Frame ();
	}

	protected static StringWriter Output () {
		var w = new StringWriter ();
		System.Console.SetOut (w);
		return w;
	}
}

// Tests that reach the stand-in game server through the GAME_SERVER setting.
public abstract class Online : Play {
	static readonly GameServer server = new GameServer ();

	protected Online () {
		System.Environment.SetEnvironmentVariable ("GAME_SERVER", server.Url);
	}

	// A server that has stopped: its loopback port refuses every request.
	protected static void ServerDown () {
		using (var stopped = new GameServer ()) {
			System.Environment.SetEnvironmentVariable ("GAME_SERVER", stopped.Url);
		}
	}

	protected static void ServerUp () {
		System.Environment.SetEnvironmentVariable ("GAME_SERVER", server.Url);
	}
}

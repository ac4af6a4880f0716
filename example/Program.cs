/*
 * Drives the game through its opening as a device would. It starts a local server and points
 * GAME_SERVER at it, seeds a returning player's prefs and GPS origin, registers the scene builders
 * and loads Splash. Until then steps frames until each expected state appears, and throws a
 * TimeoutException if one never does. Between waits, Main acts as the player: it enters the login
 * name, sends LoginClick, clicks the current mission pin at the screen centre and closes the
 * message box, finishing once TakePic is active.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host's part: what the engine does when the game starts on a device, printed step by step.
static class Program {
	static int Main () {
		// Every later Console.WriteLine(string), the game's Debug.Log output included, now goes
		// through ShortLines and is cut at 150 characters.
		Console.SetOut (new ShortLines (Console.Out));
		using (var server = new GameServer ()) {
			Environment.SetEnvironmentVariable ("GAME_SERVER", server.Url);
			Host.Reset ();
			// A returning player, who has finished the tutorial, at the first mission's street corner.
			PlayerPrefs.SetString ("Teach", "true");
			GoShared.Coordinates.worldOrigin = new GoShared.Coordinates (25.04, 121.50, 0);
			Scenes.Register ();
			// The handler is added before the first LoadScene, so the Splash load is printed too.
			SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine ("== scene " + scene.name + " at " + Time.time.ToString ("0.00") + " s");
			SceneManager.LoadScene ("Splash");

			Until (() => GameObject.Find ("BlackEnd") != null, 5);
			Console.WriteLine ("BlackEnd on at " + Time.time.ToString ("0.00") + " s");
			Until (() => Scene ("Index"), 2);

			Until (() => GameObject.Find ("IndexBlack").GetComponent<TweenAlpha> ().enabled == false, 3);
			GameObject.Find ("InputText").GetComponent<Text> ().text = "walker";
			Console.WriteLine ("typed the name walker and pressed login");
			GameObject.Find ("IndexConnect").SendMessage ("LoginClick");
			Until (() => Scene ("Map"), 10);
			Console.WriteLine ("PlayerName saved: " + PlayerPrefs.GetString ("PlayerName"));

			var drop = GameObject.Find ("DropPin");
			Until (() => drop.transform.childCount > 0, 10);
			Console.WriteLine ("pins made: " + drop.transform.childCount);
			Console.WriteLine ("story: " + GameObject.Find ("StoryTitle").GetComponent<Text> ().text);

			var pin = GameObject.Find ("Main_Mission").GetComponent<MainMission> ().NowMissionPin;
			// Puts the camera 30 units above the pin. Scenes.Map turns the camera to look straight
			// down, so a ray from the screen centre meets the pin's collider.
			Camera.main.transform.position = pin.transform.position + Vector3.up * 30;
			var centre = new Vector3 (Screen.width / 2f, Screen.height / 2f, 0);
			Host.SetMouse (centre, true);
			Host.Frame ();
			Host.SetMouse (centre, false);
			Console.WriteLine ("clicked mission pin " + pin.name + ": " + GameObject.Find ("PinTitle").GetComponent<Text> ().text);

			drop.SendMessage ("CloseMessageBox");
			Console.WriteLine ("closed the message; QAname " + PlayerPrefs.GetString ("QAname"));
			Until (() => Scene ("TakePic"), 2);
		}
		return 0;
	}

	static bool Scene (string name) {
		return SceneManager.GetActiveScene ().name == name;
	}

	static void Until (Func<bool> done, float seconds) {
		// The loop checks done before each frame and allows seconds * 60 frames. With 5 s it runs
		// at most 301 frames before it throws.
		for (int frame = 0; !done (); frame++) {
			if (frame > seconds * 60) {
				throw new TimeoutException ("the game did not get there in " + seconds + " s");
			}
			Host.Frame ();
		}
	}

	// Keeps the console readable: the game logs whole server answers.
	sealed class ShortLines : StringWriter {
		readonly TextWriter output;
		public ShortLines (TextWriter output) { this.output = output; }
		public override void WriteLine (string value) {
			// Null passes through unchanged. A 400-character server answer prints as its first 150
			// characters and an ellipsis.
			output.WriteLine (value != null && value.Length > 150 ? value.Substring (0, 150) + " …" : value);
		}
	}
}

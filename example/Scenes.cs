/*
 * Builds each scene's objects in code. Register maps the names Splash, Index and Map to builder
 * methods in Host.Scenes, and each builder creates game objects, attaches the game's scripts and
 * fills their fields with further objects. Make sets the active state right after creation, Label
 * adds a Text for scripts to write into, and Pin gives a Host.Prefab object a collider and an
 * optional script.
 */
using UnityEngine;
using UnityEngine.UI;

// What the engine's scene files hold: each builder creates a scene's objects, adds the scripts and sets their fields.
public static class Scenes {
	public static void Register () {
		Host.Scenes ["Splash"] = Splash;
		Host.Scenes ["Index"] = Index;
		Host.Scenes ["Map"] = Map;
	}

	static GameObject Make (string name, bool active = true) {
		var g = new GameObject (name);
		g.SetActive (active);
		return g;
	}

	static GameObject Label (string name) {
		var g = Make (name);
		g.AddComponent<Text> ();
		return g;
	}

	public static void Splash () {
		// BlackEnd starts inactive and is a separate object, not a child of FirstLoad.
		Make ("FirstLoad").AddComponent<FirstLoad> ().BlackEnd = Make ("BlackEnd", false);
	}

	public static void Index () {
		var connect = Make ("IndexConnect");
		var index = connect.AddComponent<IndexConnect> ();
		index.InputText = Label ("InputText");
		index.Error = Make ("Error", false);
		index.ErrorIcon = Make ("ErrorIcon", false);
		index.ErrorText = Label ("ErrorText");
		index.Loading = Make ("Loading", false);
		var cover = Make ("IndexBlack");
		cover.AddComponent<UISprite> ().enabled = false;
		// The fade starts disabled and runs from TweenAlpha's default alpha of 1 down to 0. When
		// it ends, UITweener sends TwennFinish to IndexConnect, so the method name on that script
		// must match this string exactly.
		var fade = cover.AddComponent<TweenAlpha> ();
		fade.enabled = false;
		fade.to = 0;
		fade.eventReceiver = connect;
		fade.callWhenFinished = "TwennFinish";
		cover.AddComponent<IndexBlack> ();
	}

	static GameObject Pin (string name, System.Type script) {
		var pin = Host.Prefab (name);
		// A 10-unit cube collider gives the camera's ray something to hit. A null script leaves
		// the pin with only the collider.
		pin.AddComponent<BoxCollider> ().size = new Vector3 (10, 10, 10);
		if (script != null) {
			pin.AddComponent (script);
		}
		return pin;
	}

	public static void Map () {
		var camera = Make ("Main Camera");
		// MainCamera is the tag Unity's Camera.main looks for. The 90° turn about x points the
		// camera straight down at the map.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera> ();
		camera.transform.localRotation = Quaternion.Euler (90, 0, 0);
		Make ("CameraMask").AddComponent<Camera> ();
		Make ("UI_Map").AddComponent<UIMap> ();

		var drop = Make ("DropPin");
		var main = Make ("Main_Mission");
		main.AddComponent<AchData> ();
		var mission = main.AddComponent<MainMission> ();
		mission.DropPin = drop;
		mission.AchData = main;
		mission.LookAtTip = Make ("LookAtTip", false);
		mission.LookAtTip.AddComponent<LookAtTip> ();
		mission.Message2 = Make ("Message2", false);
		mission.TitleText2 = Label ("StoryTitle");
		mission.ContentText2 = Label ("StoryText");
		mission.EndBlack = Make ("EndBlack", false);

		var pins = drop.AddComponent<DropPin> ();
		var monsters = new [] { Pin ("Moster5", typeof (MosterCollider)), Pin ("Moster6", typeof (MosterCollider)) };
		monsters [0].GetComponent<MosterCollider> ().MosterIndex = 5;
		monsters [1].GetComponent<MosterCollider> ().MosterIndex = 6;
		pins.prefab2 = monsters;
		// Later lines index this array, so its order matters: 0 Moster5, 1 Mark, 2 UserPin, 3
		// Fragment, 4 MissionPin. Slot 0 is the same Moster5 object as prefab2[0].
		pins.prefab = new [] { monsters [0], Host.Prefab ("Mark"), Pin ("UserPin", typeof (PinClick2)), Pin ("Fragment", typeof (PinClick)), Pin ("MissionPin", typeof (PinClick)) };
		pins.prefab [2].GetComponent<PinClick2> ().ShowMessage = true;
		pins.prefab [3].GetComponent<PinClick> ().ShowMessage = true;
		pins.prefab [4].GetComponent<PinClick> ().ShowMessage = true;
		pins.Loading = Make ("Loading", false);
		pins.MainMission = main;
		pins.MessageBox = Make ("MessageBox", false);
		pins.TitleText = Label ("PinTitle");
		pins.ContentText = Label ("PinText");
		pins.MessageBox2 = Make ("MessageBox2", false);
		pins.TitleText2 = Label ("VoteTitle");
		pins.UserNameText2 = Label ("VoteUser");
		pins.ContentText2 = Label ("VoteText");
		pins.NumberText2 = Label ("VoteNumber");
		pins.CreateDateText2 = Label ("VoteDate");
		pins.HasAdd = Make ("HasAdd", false);
	}
}

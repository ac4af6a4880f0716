/*
 * Plays through the splash, login and tutorial scenes and the mission page UI, checking fades,
 * saved prefs and which scene is loaded next. Scene tests register scenes, load them and step a
 * first frame before touching objects found by name. Login tests capture console output to see
 * which requests reached the server. Tutorial tests build the page objects by hand.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : Online {
	static readonly Vector3 Centre = new Vector3 (360, 640, 0);

	[Fact]
	public void SplashShowsBlackEndThenLoadsIndex () {
		Scenes.Register ();
		SceneManager.LoadScene ("Splash");
		Host.Frame ();
		var black = GameObject.Find ("FirstLoad").GetComponent<FirstLoad> ().BlackEnd;
		// BlackEnd is still off at 2.4 seconds and on by 2.6. The scene changes 0.7 seconds after
		// that.
		Host.Run (2.4f);
		Assert.False (black.activeSelf);
		Host.Run (0.2f);
		Assert.True (black.activeSelf);
		Assert.Equal ("Splash", Scene ());
		Host.Run (0.7f);
		Assert.Equal ("Index", Scene ());
	}

	[Theory]
	[InlineData ("", "Teach_3")]
	[InlineData ("true", "Map")]
	public void LoginPostsNameThenLoadsNextSceneAfterFade (string teach, string next) {
		PlayerPrefs.SetString ("Teach", teach);
		Scenes.Register ();
		SceneManager.LoadScene ("Index");
		Host.Frame ();
		GameObject.Find ("InputText").GetComponent<Text> ().text = "walker";
		var output = Output ();
		GameObject.Find ("IndexConnect").SendMessage ("LoginClick");
		Assert.NotNull (GameObject.Find ("Loading"));
		// The name is saved only after the login request has been posted. The scene stays on Index
		// until the fade, which takes at most two seconds.
		Until (() => PlayerPrefs.GetString ("PlayerName") == "walker");
		Assert.Contains ("POST /Unity/ULogin.php: userid=walker", output.ToString ());
		Assert.Equal ("Index", Scene ());
		Until (() => Scene () == next, 2);
	}

	[Theory]
	[InlineData ("", "請輸入名稱")]
	[InlineData ("walker", "Connection refused")]
	public void LoginFailureShowsErrorAndStaysOnIndex (string name, string error) {
		if (name != "") {
			ServerDown ();
		}
		Scenes.Register ();
		SceneManager.LoadScene ("Index");
		Host.Frame ();
		GameObject.Find ("InputText").GetComponent<Text> ().text = name;
		var output = Output ();
		GameObject.Find ("IndexConnect").SendMessage ("LoginClick");
		Host.Run (1.5f);
		Assert.NotNull (GameObject.Find ("Error"));
		Assert.NotNull (GameObject.Find ("ErrorIcon"));
		Assert.Null (GameObject.Find ("Loading"));
		Assert.StartsWith (error, GameObject.Find ("ErrorText").GetComponent<Text> ().text);
		Assert.DoesNotContain ("POST", output.ToString ());
		Assert.False (PlayerPrefs.HasKey ("PlayerName"));
		Assert.Equal ("Index", Scene ());
	}

	static Teach_3 Teach3 () {
		MainCamera (new Vector3 (0, 0, -10));
		var t = Add<Teach_3> ("Teach_3");
		// The collider lets Click at the screen centre reach this object's mouse handlers.
		t.gameObject.AddComponent<BoxCollider> ();
		t.Page = Pages ("Page", 4);
		t.Page2 = Pages ("Page2", 3);
		t.TokenIntro = Make ("TokenIntro", null, false);
		t.Sounds = Pages ("Sounds", 2);
		t.EndBlack = Make ("EndBlack", null, false);
		t.NameText = Add<Text> ("NameText").gameObject;
		t.PageAll = Make ("PageAll", null, false);
		t.BAC = Make ("BAC", null, false);
		Host.Frame ();
		return t;
	}

	[Fact]
	public void TutorialOneClicksAdvancePagesThenLoadsTeach4 () {
		PlayerPrefs.SetString ("PlayerName", "walker");
		var t = Teach3 ();
		Assert.Equal ("walker", t.NameText.GetComponent<Text> ().text);
		Click (Centre);
		// Each click advances one page. TokenIntro is shown on pages 1 and 2 and hidden on page 3,
		// where EndBlack starts the fade to Teach_4.
		Assert.True (On (t.Page, 1) && !On (t.Page, 0) && t.TokenIntro.activeSelf);
		Click (Centre);
		Assert.True (On (t.Page, 2) && t.TokenIntro.activeSelf);
		Click (Centre);
		Assert.True (On (t.Page, 3) && !t.TokenIntro.activeSelf && t.EndBlack.activeSelf);
		Host.Run (0.7f);
		Assert.Equal ("Teach_4", Scene ());
	}

	[Fact]
	public void TutorialOneAfterTeach4StartsAtPage3AndPartTwoEndsOnMap () {
		// A saved Teach_4 of "true" makes the tutorial resume at page 3.
		PlayerPrefs.SetString ("Teach_4", "true");
		var t = Teach3 ();
		Assert.True (On (t.Page, 3) && !On (t.Page, 0));
		Click (Centre);
		Assert.True (t.PageAll.activeSelf);
		t.SendMessage ("OnMouseDown2");
		t.SendMessage ("OnMouseDown2");
		Assert.True (On (t.Page2, 2) && !t.EndBlack.activeSelf);
		// The third OnMouseDown2 finishes part two: it saves Teach as "true" and fades to Map.
		t.SendMessage ("OnMouseDown2");
		Assert.Equal ("true", PlayerPrefs.GetString ("Teach"));
		Assert.True (t.EndBlack.activeSelf);
		Until (() => Scene () == "Map");
	}

	[Fact]
	public void TutorialTwoShowsModelAfterFirstPageAndReturnsToTeach3 () {
		var t = Add<Teach_4> ("Teach_4");
		t.Page = Pages ("Page", 3);
		t.Model3D = Make ("Model3D", null, false);
		t.Sounds = Pages ("Sounds", 2);
		t.EndBlack = Make ("EndBlack", null, false);
		Host.Frame ();
		// Starting the tutorial resets the Teach_4 flag to "false".
		Assert.Equal ("false", PlayerPrefs.GetString ("Teach_4"));
		t.OnClick ();
		Assert.True (On (t.Page, 1) && t.Model3D.activeSelf);
		// While page 1 is moved off its rest position, a click neither advances the pages nor
		// starts the fade.
		t.Page.transform.GetChild (1).localPosition = Vector3.up;
		t.OnClick ();
		Assert.False (On (t.Page, 2) || t.EndBlack.activeSelf);
		t.Page.transform.GetChild (1).localPosition = Vector3.zero;
		t.OnClick ();
		t.OnClick ();
		Assert.True (On (t.Page, 2) && t.EndBlack.activeSelf);
		Assert.Equal ("true", PlayerPrefs.GetString ("Teach_4"));
		Host.Run (0.7f);
		Assert.Equal ("Teach_3", Scene ());
	}

	[Fact]
	public void NpcIntroShrinksThenOpensMission () {
		var ui = Add<UI> ("UI");
		var npc = Make ("NPC");
		var voice = npc.AddComponent<AudioSource> ();
		var shrink = npc.AddComponent<TweenScale> ();
		shrink.enabled = false;
		var game = Add<StartGame> ("StartGame");
		game.Mission = Make ("Mission", null, false);
		game.NPC = npc;
		var intro = game.gameObject.AddComponent<TweenScale> ();
		intro.duration = 0.5f;
		intro.eventReceiver = game.gameObject;
		intro.callWhenFinished = "Finished";
		Host.Run (0.6f);
		Assert.False (game.Mission.activeSelf);
		game.SendMessage ("Onclick");
		Host.Run (0.5f);
		// Halfway through the shrink, the NPC's scale is between 100 and 400.
		Assert.InRange (npc.transform.localScale.x, 100, 400);
		Host.Run (0.6f);
		Assert.Equal (Vector3.zero, npc.transform.localScale);
		// When the shrink ends, the mission opens, UI is flagged as in a mission, the voice is
		// off, and StartGame has destroyed itself.
		Assert.True (game.Mission.activeSelf && ui.isMission);
		Assert.False (voice.enabled);
		Assert.True (game == null);
	}

	[Fact]
	public void PageSwitchHidesAndRestoresUnlessGhostShows () {
		var ui = Add<UI> ("UI");
		ui.Index = Make ("Index");
		ui.Cam = Make ("Cam", null, false);
		ui.Mission = Make ("Mission");
		ui.NPC2 = Make ("NPC2", null, false);
		ui.NPC3 = Make ("NPC3");
		ui.Inpubox = Make ("Inpubox", null, false);
		ui.Tip1 = Make ("Tip1");
		Host.Frame ();
		ui.SendMessage ("OpenMap");
		Assert.False (ui.Index.activeSelf || ui.Mission.activeSelf || ui.NPC3.activeSelf || ui.Tip1.activeSelf || ui.Cam.activeSelf);
		ui.SendMessage ("OpenMission");
		Assert.True (ui.Index.activeSelf && ui.Mission.activeSelf && ui.NPC3.activeSelf && ui.Tip1.activeSelf);
		Assert.False (ui.Cam.activeSelf || ui.NPC2.activeSelf || ui.Inpubox.activeSelf);
		// Once an object tagged ghost exists, OpenMap leaves Index and Mission shown.
		Make ("Ghost").tag = "ghost";
		Host.Frame ();
		ui.SendMessage ("OpenMap");
		Assert.True (ui.Index.activeSelf && ui.Mission.activeSelf);
	}
}

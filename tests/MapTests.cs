/*
 * Loads the Map scene against the local game server and checks the map's pins, mission flow, vote
 * box, score board and uploads, as well as how these parts behave while the server refuses
 * requests. LoadMap sets the world origin before the scene starts. It then waits for DropPin to
 * hold children. Pin ids are 1-based over DropPin's child order. Tests that change PlayerPrefs do
 * so before loading, so the scene reads the new values on start.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MapTests : Online {
	static DropPin LoadMap (bool outage = false) {
		GoShared.Coordinates.worldOrigin = new GoShared.Coordinates (25.04, 121.50, 0);
		Scenes.Register ();
		// With the server down, the scene runs for 2.5 seconds and must still show Loading. This
		// proves the map waits for a server answer instead of going on without one.
		if (outage) {
			ServerDown ();
		}
		SceneManager.LoadScene ("Map");
		Host.Frame ();
		Host.Frame ();
		Host.Run (outage ? 2.5f : 0);
		Assert.NotNull (GameObject.Find ("Loading"));
		ServerUp ();
		var drop = GameObject.Find ("DropPin").GetComponent<DropPin> ();
		Until (() => drop.transform.childCount > 0);
		return drop;
	}

	static GameObject Pin (DropPin drop, int id) {
		// Pin id n is child n - 1.
		return drop.transform.GetChild (id - 1).gameObject;
	}

	static string Shown (string name) {
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	static void ClickFromAbove (GameObject pin) {
		Camera.main.transform.position = pin.transform.position + Vector3.up * 30;
		Click (new Vector3 (360, 640, 0));
	}

	[Fact]
	public void PointsBecomePinsListedByClass () {
		// Pin 1 is marked collected before loading, and the test expects that pin to be hidden.
		PlayerPrefs.SetString ("1", "collected");
		var drop = LoadMap ();
		Assert.Equal (362, drop.transform.childCount);
		Assert.Equal ("362", Pin (drop, 362).name);
		Assert.Equal (new [] { 13, 3, 3 }, new [] { drop.ClassA.Count, drop.ClassB.Count, drop.ClassC.Count });
		Assert.False (Pin (drop, 1).activeSelf);
		Assert.True (Pin (drop, 2).activeSelf);
		Assert.InRange (Pin (drop, 3).transform.position.x - Pin (drop, 2).transform.position.x, 54.5f, 56.5f);
		// The assertion expects pins 2 and 3 to lie about 55 units apart in x, and pin 2 to sit at
		// height 0.9.
		Assert.Equal (0.9f, Pin (drop, 2).transform.position.y, 3);
		Assert.Null (GameObject.Find ("Loading"));
		// With no saved MissionIndex, the current mission pin is pin 5.
		Assert.True (GameObject.Find ("Main_Mission").GetComponent<MainMission> ().NowMissionPin == Pin (drop, 5));
	}

	[Fact]
	public void CurrentMissionPinShownArrowAimedStoryOnce () {
		var drop = LoadMap ();
		var mission = GameObject.Find ("Main_Mission").GetComponent<MainMission> ();
		Assert.True (Pin (drop, 5).activeSelf);
		Assert.Single (drop.ClassA, p => p.activeSelf);
		Host.Frame ();
		var arrow = mission.LookAtTip.transform;
		Assert.True (Vector3.Dot (arrow.forward, (Pin (drop, 5).transform.position - arrow.position).normalized) > 0.999f);
		Assert.True (mission.Message2.activeSelf);
		Assert.Equal ("西門紅樓(尋找新起街市場)", Shown ("StoryTitle"));
		mission.CloseMessage ();
		mission.OpenMessage (1);
		Assert.False (mission.Message2.activeSelf);
	}

	[Fact]
	public void AllMissionsDoneShowsEnding () {
		// A MissionIndex of 13 equals the 13 pins in ClassA, which is past the last mission. The
		// test expects no mission pin to be shown, the ending title to appear, and no arrow.
		PlayerPrefs.SetFloat ("MissionIndex", 13);
		var drop = LoadMap ();
		Assert.DoesNotContain (drop.ClassA, p => p.activeSelf);
		Assert.Equal ("結局", Shown ("StoryTitle"));
		Assert.Null (GameObject.Find ("LookAtTip"));
	}

	[Theory]
	[InlineData (0, 5, "TakePic", 0f)]
	[InlineData (1, 12, "QA", 0f)]
	[InlineData (3, 4, "Main3", 5f)]
	[InlineData (12, 14, "Main3", 6f)]
	public void MissionPinMessageStartsMissionByKind (int index, int id, string scene, float monster) {
		string saved = Path.Combine (System.AppContext.BaseDirectory, "PlayerPrefs.txt");
		// The saved prefs file is deleted first, so finding MissionIndex in it later shows that
		// closing the box wrote the prefs to disk.
		File.Delete (saved);
		PlayerPrefs.SetFloat ("MissionIndex", index);
		var drop = LoadMap ();
		ClickFromAbove (Pin (drop, id));
		Assert.NotNull (GameObject.Find ("MessageBox"));
		Assert.Equal ("記憶支柱 " + Shown ("PinTitle"), Shown ("PinText"));
		drop.CloseMessageBox ();
		Assert.Equal (id.ToString (), PlayerPrefs.GetString ("QAname"));
		Assert.Equal (monster, PlayerPrefs.GetFloat ("MosterIndex"));
		Assert.Contains ("MissionIndex", File.ReadAllText (saved));
		Assert.NotNull (GameObject.Find ("EndBlack"));
		// EndBlack fades in, and 0.7 seconds later the mission scene is active.
		Host.Run (0.7f);
		Assert.Equal (scene, Scene ());
	}

	[Fact]
	public void VoteShowsFreshCountAddsOnceAndRefusesSecond () {
		var drop = LoadMap ();
		var output = Output ();
		ClickFromAbove (Pin (drop, 6));
		Until (() => GameObject.Find ("MessageBox2") != null);
		Assert.Equal (new [] { "玩家留言 6", "walker6", "6", "2026-12-07" }, new [] { "VoteTitle", "VoteUser", "VoteNumber", "VoteDate" }.Select (Shown));
		var number = GameObject.Find ("VoteNumber").GetComponent<Text> ();
		// The first vote updates the shown count at once, from 6 to 7.
		drop.AddNumer (number);
		Assert.Equal ("7", number.text);
		Until (() => GameObject.Find ("Loading") == null);
		// A second vote after loading ends shows HasAdd instead and leaves the count at 7.
		drop.AddNumer (number);
		Host.Run (0.5f);
		Assert.NotNull (GameObject.Find ("HasAdd"));
		Assert.Equal ("7", number.text);
		// Exactly one matching request line in the console output proves that only the first vote
		// reached the server.
		Assert.Single (output.ToString ().Split ('\n'), l => l.StartsWith ("POST /api/AddNumer.php: gcch_id=walker6, Number=7"));
	}

	[Fact]
	public void MapAndVoteBoxLoadOnceServerAnswersAgain () {
		// Both the map load and the vote box go through an outage. Each must finish once the
		// server answers again, leaving no Loading overlay.
		var drop = LoadMap (true);
		ServerDown ();
		ClickFromAbove (Pin (drop, 6));
		Host.Run (2.5f);
		ServerUp ();
		Until (() => GameObject.Find ("MessageBox2") != null);
		Assert.Null (GameObject.Find ("Loading"));
	}

	[Fact]
	public void FragmentOpensUnlessLocked () {
		var ach = Add<AchData> ("AchData");
		ach.Message = Make ("Message", null, false);
		ach.TitleText = Add<Text> ("Title").gameObject;
		ach.ContentText = Add<Text> ("Content").gameObject;
		ach.AllMission = Make ("AllMission");
		Pages ("Open", 4).transform.parent = ach.AllMission.transform;
		// The Locked set has its fourth child active as well as its first. With the page sets
		// arranged this way, index 2 must stay closed and index 1 must open.
		var locked = Pages ("Locked", 4);
		locked.transform.parent = ach.AllMission.transform;
		locked.transform.GetChild (3).gameObject.SetActive (true);
		ach.OpenMessage (2);
		Assert.False (ach.Message.activeSelf);
		ach.OpenMessage (1);
		Assert.True (ach.Message.activeSelf);
		Assert.Equal (ach.AchTitle [0], ach.TitleText.GetComponent<Text> ().text);
		Assert.Equal (ach.AchContent [0], ach.ContentText.GetComponent<Text> ().text);
		ach.CloseMessage ();
		Assert.False (ach.Message.activeSelf);
	}

	[Fact]
	public void BeaconInServerTableNamesSpotUntilReset () {
		// The static id survives from earlier tests, so it is cleared here.
		GetiBeacon.NowIbeaconId = null;
		var spot = Add<UILabel> ("Spot");
		var count = Add<UILabel> ("Count");
		var beacon = Add<GetiBeacon> ("iBeacon");
		beacon.Text = spot.gameObject;
		beacon.Text2 = count.gameObject;
		Example1.mybeacons.Add (new Beacon { UUID = "e2c56db5-dffb-48d2-b060-d0f5a71096e0", major = 10, minor = 9 });
		Host.Run (0.1f);
		Assert.Equal ("NO.10", spot.text);
		Assert.Equal ("1", count.text);
		// After six more seconds with no new reading, the spot and count labels go back to NO.0
		// and 0.
		Host.Run (6);
		Assert.Equal ("NO.0", spot.text);
		Assert.Equal ("0", count.text);
	}

	static ScoreBoard Board () {
		// The row prefab has five Text children, and Cell reads them by index.
		var row = Host.Prefab ("Row");
		for (int i = 0; i < 5; i++) {
			Make (i.ToString (), row).AddComponent<Text> ();
		}
		var board = Add<ScoreBoard> ("ScoreBoard");
		board.Loading = Make ("Loading", null, false);
		board.Wprefab = row;
		board.ALLW = Make ("ALLW");
		Host.Frame ();
		Assert.True (board.Loading.activeSelf);
		return board;
	}

	static string Cell (Transform row, int child) {
		return row.GetChild (child).GetComponent<Text> ().text;
	}

	[Fact]
	public void ScoreBoardRowsStepDownAndReloadEveryFiveMinutes () {
		var board = Board ();
		var rows = board.ALLW.transform;
		Until (() => rows.childCount == 5);
		Assert.False (board.Loading.activeSelf);
		var first = rows.GetChild (0);
		Assert.Equal (new [] { "1", "walker6", "7", "3120" }, new [] { 1, 2, 3, 4 }.Select (c => Cell (first, c)));
		// Rows step down 29 units each, so row 4 sits at 4 × -29 = -116.
		Assert.Equal (new [] { 0f, -29f, -116f }, new [] { 0, 1, 4 }.Select (i => rows.GetChild (i).localPosition.y));
		Assert.Equal (new [] { false, false, false, true, true }, Enumerable.Range (0, 5).Select (i => On (rows.GetChild (i).gameObject, 0)));
		// At 299 seconds the first row is still the same object. At 301 it has been destroyed and
		// replaced, so the reload happens at five minutes.
		Host.Run (299, 0.5f);
		Assert.True (rows.GetChild (0) == first);
		Host.Run (2, 0.5f);
		Assert.Equal (5, rows.childCount);
		Assert.True (first == null);
		Assert.Equal ("1", Cell (rows.GetChild (0), 1));
	}

	[Fact]
	public void ScoreBoardErrorKeepsLoadingAndLogsEveryTwoSeconds () {
		ServerDown ();
		var board = Board ();
		Host.Run (5);
		Assert.True (board.Loading.activeSelf);
		Assert.Equal (0, board.ALLW.transform.childCount);
		// While the server is down, five seconds give three error logs, one every two seconds.
		Assert.Equal (3, Host.Log.Count (l => l.StartsWith ("WWW Error: ")));
		Host.Run (300, 0.5f);
		ServerUp ();
		Host.Run (3);
		Assert.Equal (5, board.ALLW.transform.childCount);
		Assert.False (board.Loading.activeSelf);
	}

	[Fact]
	public void GameDataUploadPostsFieldsThenHidesLoading () {
		PlayerPrefs.SetString ("PlayerName", "walker");
		var game = Add<GameConnect> ("GameConnect");
		game.Loading = Make ("Loading", null, false);
		Host.Frame ();
		var output = Output ();
		game.SaveGData ("3", "120", "2", "1", "pic.png");
		Assert.True (game.Loading.activeSelf);
		Until (() => !game.Loading.activeSelf);
		Assert.Contains ("POST /Unity/UData.php: userid=walker, LevelId=3, UseTime=120, ErrorCount=2, UseHelp=1, Pic=pic.png", output.ToString ());
		// The test expects the saved PicID to read "null" after the upload.
		Assert.Equal ("null", PlayerPrefs.GetString ("PicID"));
	}

	[Fact]
	public void RequestLogShowsAnswerOrError () {
		Add<T> ("T");
		Until (() => Host.Log.Count == 1);
		Assert.StartsWith ("WWW Ok!: OK", Host.Log [0]);
		ServerDown ();
		Add<T> ("T");
		Until (() => Host.Log.Count == 2);
		Assert.StartsWith ("WWW Error: ", Host.Log [1]);
	}
}

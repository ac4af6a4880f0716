/*
 * Checks scripts driven by trigger overlaps and timers: monster pins and glows, battles started on
 * contact, zone tracking, monster damage and teleporting, bullets and their splits, and the ghost
 * fight. Helpers build unit boxes at given points, and tests move objects between frames so that
 * overlaps begin during play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PhysicsTests : Play {
	static GameObject Box (string name, Vector3 position, string tag = "Untagged") {
		var g = Make (name);
		g.tag = tag;
		g.AddComponent<BoxCollider> ();
		g.transform.position = position;
		return g;
	}

	[Fact]
	public void MonsterPinChildFollowsCameraMaskView () {
		var mask = Add<Camera> ("CameraMask");
		var pin = Box ("Pin", new Vector3 (0, 0, 20), "Moster");
		// The Glow child starts inactive. The test expects it to be on whenever the pin is in the
		// CameraMask view: on at 0 and 10 degrees, off at 180.
		Make ("Glow", pin, false);
		pin.AddComponent<PinClick> ();
		Host.Frame ();
		Assert.True (On (pin, 0));
		mask.transform.rotation = Quaternion.Euler (0, 180, 0);
		Host.Run (1.1f);
		Assert.False (On (pin, 0));
		mask.transform.rotation = Quaternion.Euler (0, 10, 0);
		Host.Run (1.1f);
		Assert.True (On (pin, 0));
	}

	[Fact]
	public void PinGlowGrowsWhilePlayerInsideAndShrinksAfter () {
		var pin = Box ("Pin", Vector3.zero).AddComponent<PinMain> ();
		pin.Magic = Make ("Magic", pin.gameObject);
		pin.Magic.transform.localScale = Vector3.one * 0.3f;
		// Unit boxes 5 apart do not overlap, so the glow stays at 0.3 until the player moves onto
		// the pin.
		var player = Box ("Player", new Vector3 (5, 0, 0), "Player");
		Host.Run (0.5f);
		Assert.Equal (0.3f, pin.Magic.transform.localScale.x, 3);
		player.transform.position = Vector3.zero;
		Host.Run (1);
		// One second inside grows the glow to between 0.7 and 0.8. Three seconds outside shrink it
		// back near 0.3.
		Assert.InRange (pin.Magic.transform.localScale.x, 0.7f, 0.8f);
		player.transform.position = new Vector3 (5, 0, 0);
		Host.Run (3);
		Assert.InRange (pin.Magic.transform.localScale.x, 0.3f, 0.35f);
	}

	static GameObject Encounter (Vector3 start) {
		var black = Make ("EndBlack", null, false);
		Box ("Player", start).AddComponent<PlayerColiider> ().EndBlack = black;
		Box ("M7", Vector3.zero).AddComponent<MosterCollider> ().MosterIndex = 5;
		return black;
	}

	[Fact]
	public void PlayerWalkingIntoMonsterStartsBattle () {
		var black = Encounter (new Vector3 (5, 0, 0));
		Host.Run (0.2f);
		// Boxes 0.5 apart overlap, so this move starts the contact after both objects are already
		// running.
		GameObject.Find ("Player").transform.position = new Vector3 (0.5f, 0, 0);
		Host.Frame ();
		Assert.True (black.activeSelf);
		Host.Run (0.7f);
		Assert.Equal ("is", PlayerPrefs.GetString ("NotMission"));
		Assert.Equal ("M7", PlayerPrefs.GetString ("NowMosterID"));
		Assert.Equal (5f, PlayerPrefs.GetFloat ("MosterIndex"));
		Assert.Equal ("Main3", Scene ());
	}

	[Fact]
	public void MonsterOverlappingAtSpawnStartsNoBattle () {
		// The player starts inside the monster. The test expects no battle from an overlap present
		// at spawn.
		var black = Encounter (Vector3.zero);
		Host.Run (1);
		Assert.False (black.activeSelf);
		Assert.Equal ("", Scene ());
	}

	[Fact]
	public void MapZoneNamesIndexWhileInsideAndClearsEverySixSeconds () {
		var main = Add<Main> ("Main");
		var zone = Box ("Zone3", Vector3.zero).AddComponent<GMapInOut> ();
		zone.Main = main.gameObject;
		var player = Box ("Player", new Vector3 (5, 0, 0), "Player");
		Host.Frame ();
		Assert.Equal ("", main.GMapIndex);
		player.transform.position = Vector3.zero;
		Host.Run (0.05f);
		Assert.Equal ("Zone3", main.GMapIndex);
		player.transform.position = new Vector3 (5, 0, 0);
		// The index is set about 0.05 seconds in and is still set at about 5.9 seconds. It is
		// cleared by about 6.1, which fits a clear on a six-second cycle.
		Host.Run (5.8f);
		Assert.Equal ("Zone3", main.GMapIndex);
		Host.Run (0.2f);
		Assert.Equal ("", main.GMapIndex);
	}

	static Moster Monster () {
		var ui = Add<UIMain> ("UI_Main");
		var all = Make ("AllMoster");
		Make ("Other", all);
		var m = Box ("Moster", Vector3.zero, "Moster");
		// The monster sits under AllMoster beside a sibling named Other.
		m.transform.parent = all.transform;
		m.AddComponent<Rigidbody> ().isKinematic = true;
		var tween = m.AddComponent<TweenScale> ();
		tween.enabled = false;
		tween.duration = 0.2f;
		tween.eventReceiver = m;
		tween.callWhenFinished = "TweenFinish";
		var monster = m.AddComponent<Moster> ();
		monster.obj = Make ("Model");
		monster.obj.AddComponent<Animator> ().stateName = "Walk";
		monster.Axis = Make ("Axis");
		monster.Effect = Pages ("Effect", 4);
		monster.MoveControl = Make ("MoveControl");
		for (int i = 0; i < 8; i++) {
			// All eight move points lie at z 5, so any teleport target has local z 5.
			Make (i.ToString (), monster.MoveControl).transform.localPosition = new Vector3 (i, 0, 5);
		}
		monster.MosterHP = 5;
		monster.SkillTime = 2;
		return monster;
	}

	static void Hit (string damage) {
		// The bullet's name carries its damage: "3" takes 3 of the 5 HP.
		var bullet = Box (damage, new Vector3 (5, 0, 0), "PlayerBullet");
		// The bullet spends one frame apart and is then moved onto the monster, so the overlap
		// begins during a frame.
		Host.Frame ();
		bullet.transform.position = Vector3.zero;
		Host.Frame ();
	}

	[Fact]
	public void BulletsLowerMonsterHpAndTheLastOneKills () {
		var monster = Monster ();
		Hit ("3");
		Assert.Equal (2, monster.MosterHP);
		Assert.True (On (monster.Effect, 0));
		Hit ("3");
		Assert.True (monster.obj.GetComponent<Animator> ().GetBool ("Die"));
		Assert.False (monster.GetComponent<Rigidbody> ().isKinematic || monster.GetComponent<BoxCollider> ().enabled);
		var ui = GameObject.Find ("UI_Main").GetComponent<UIMain> ();
		Assert.False (ui.MosterDie);
		// By 0.45 seconds the dead monster has sunk below y 0. By 0.6 seconds UIMain has counted
		// the kill and the monster is destroyed.
		Host.Run (0.45f);
		Assert.True (monster.transform.position.y < 0);
		Host.Run (0.15f);
		Assert.True (ui.MosterDie);
		Assert.Equal (1, ui.MosterIndex);
		Assert.True (monster == null);
	}

	[Fact]
	public void MonsterTeleportsThroughScaleTweenAndUsesSkill () {
		var monster = Monster ();
		monster.RandomMoveSpeed = 3;
		// With RandomMoveSpeed 3, the scale tween is running by 0.5 seconds. After its 0.2-second
		// duration, the monster has moved to a move point.
		Host.Run (0.5f);
		Assert.True (monster.GetComponent<TweenScale> ().enabled);
		Host.Run (0.2f);
		Assert.Equal (5, monster.transform.localPosition.z, 3);
		Assert.True (On (monster.Effect, 3));
		var animator = monster.obj.GetComponent<Animator> ();
		// At about 2.05 seconds, past SkillTime 2, the skill flag and Effect child 2 are on. They
		// are off again 0.15 seconds later.
		Host.Run (1.35f);
		Assert.True (animator.GetBool ("Skill") && On (monster.Effect, 2));
		Host.Run (0.15f);
		Assert.False (animator.GetBool ("Skill"));
	}

	static Bullet Shot () {
		Add<UIMain> ("UI").tag = "UI";
		Make ("AllMoster");
		Make ("Players");
		// A -90-degree turn about x makes the camera's forward point up +y, which is the path the
		// bullets take.
		Make ("FightCamera").transform.rotation = Quaternion.Euler (-90, 0, 0);
		var bullet = Box ("Bullet", Vector3.zero).AddComponent<Bullet> ();
		bullet.Speed = 10;
		return bullet;
	}

	[Fact]
	public void BulletFliesAlongFightCameraSpeedingUpUntilPastSeventy () {
		var bullet = Shot ();
		Host.Run (1);
		Assert.Equal ("AllMoster", bullet.transform.parent.name);
		Assert.Equal (0, bullet.transform.position.x, 3);
		Assert.InRange (bullet.transform.position.y, 10, 70);
		// Starting at speed 10, the bullet has sped up to 14 to 15 after one second.
		Assert.InRange (bullet.Speed, 14, 15);
		Until (() => bullet == null, 3);
	}

	[Fact]
	public void BulletHittingMonsterCountsComboAndIsGone () {
		var bullet = Shot ();
		Box ("Moster", new Vector3 (0, 5, 0), "Moster");
		Until (() => bullet == null, 2);
		Assert.Equal (1, GameObject.FindWithTag ("UI").GetComponent<UIMain> ().Combo);
	}

	[Fact]
	public void BulletBiggerSplitsBulletInTwoOnce () {
		Shot ();
		Box ("Bigger", new Vector3 (0, 3, 0), "BulletBigger");
		Host.Run (0.5f);
		var bullets = GameObject.Find ("AllMoster").GetComponentsInChildren<Bullet> ();
		// Only one split happens: three bullets at offsets 0, 0.2 and -0.2, all marked bigger,
		// with the second moving right and the third moving left.
		Assert.Equal (new [] { 0f, 0.2f, -0.2f }, bullets.Select (b => b.PosX));
		Assert.All (bullets, b => Assert.True (b.isBigger));
		Assert.True (bullets [1].transform.position.x > 0 && bullets [2].transform.position.x < 0);
	}

	static Ghost Ghost () {
		var camera = Add<Camera> ("ARCamera");
		var ghost = Make ("TeruteruA");
		ghost.AddComponent<BoxCollider> ();
		ghost.AddComponent<Animator> ();
		ghost.transform.position = new Vector3 (0, 0, 10);
		var fight = camera.gameObject.AddComponent<Ghost> ();
		fight.ghost = ghost;
		fight.Pos = Make ("Pos");
		fight.Pos.transform.position = ghost.transform.position;
		fight.Effect = Make ("Effect", null, false);
		fight.Effect2 = Make ("Effect2", null, false);
		fight.RedLight = Make ("RedLight", null, false);
		fight.RedLight.AddComponent<UISprite> ();
		fight.Mp = Make ("Mp");
		fight.Mp.AddComponent<UISlider> ();
		fight.Mp.AddComponent<MpBar> ();
		fight.CanLook = fight.Canhit = fight.CanAttack = true;
		return fight;
	}

	static void Tap (Vector3 screen) {
		// A tap is a one-frame touch count of 1 at the mouse position, with the count reset to 0
		// afterwards.
		Host.SetTouchCount (1);
		Host.SetMouse (screen, false);
		Host.Frame ();
		Host.SetTouchCount (0);
	}

	[Fact]
	public void GhostGazeCountsAndTapOnItHitsForMp () {
		var fight = Ghost ();
		Host.Run (1);
		Assert.True (fight.isLook);
		Assert.InRange (fight.Timer, 8, 10);
		var mp = fight.Mp.GetComponent<UISlider> ();
		Tap (new Vector3 (50, 50, 0));
		Assert.False (fight.isHit || fight.Effect.activeSelf);
		// Only a tap at the ghost's projected screen point hits it. One hit takes the slider to
		// 0.94.
		Tap (fight.GetComponent<Camera> ().WorldToScreenPoint (fight.ghost.transform.position));
		Assert.True (fight.isHit && fight.Effect.activeSelf);
		Assert.True (fight.ghost.GetComponent<Animator> ().GetBool ("hit"));
		Assert.Equal (1, fight.HitTime);
		Assert.Equal (0.94f, mp.sliderValue, 3);
		fight.Tip2 = Make ("Tip2 (2)", null, false);
		mp.sliderValue = 0.05f;
		// With the slider at 0.05, any tap shows Tip2.
		Tap (Vector3.zero);
		Assert.True (fight.Tip2.activeSelf);
	}

	[Fact]
	public void GhostAttacksEveryFiveAndAHalfSecondsAndDiesAfterFour () {
		var fight = Ghost ();
		var mp = fight.Mp.GetComponent<UISlider> ();
		Host.Run (4.1f);
		Assert.True (fight.Effect2.activeSelf && fight.RedLight.activeSelf);
		Assert.NotNull (fight.RedLight.GetComponent<RedLight> ());
		// The first attack lands by 4.1 seconds and takes the slider to 0.8. Each later attack
		// comes 5.5 seconds after the one before and takes another 0.2.
		Assert.Equal (0.8f, mp.sliderValue, 3);
		Host.Run (5.5f);
		Assert.Equal (0.6f, mp.sliderValue, 3);
		fight.Die = true;
		// After Die is set, the ghost is still shown at 3.2 seconds and is gone by 4.2, with the
		// script disabled.
		Host.Run (3.2f);
		Assert.True (fight.ghost.activeSelf);
		Host.Run (1);
		Assert.True (fight.Died && !fight.ghost.activeSelf && !fight.enabled);
	}
}

/*
 * Exercises Unity scene widgets by building small object trees and attaching the component under
 * test. Each test then advances Host by one frame or by a span of seconds and asserts on what the
 * scene shows. PlayerPrefs and fields are set before the frames run, since the components read
 * them during those frames. Timing tests pick spans that fall just before and just after a
 * threshold, so a shifted delay makes one side fail.
 */
using UnityEngine;
using Xunit;

public class WidgetTests : Play {
	[Fact]
	public void LevelMarkerShowsSavedLevelAndHidesThePreviousOne () {
		var levels = Pages ("Levels", 4);
		levels.transform.GetChild (1).gameObject.SetActive (true);
		levels.AddComponent<GMapPoint> ();
		// Level index 3 is expected to switch on child 2, while child 1, active beforehand, must
		// end up hidden.
		PlayerPrefs.SetInt ("UseLevelIndex", 3);
		Host.Frame ();
		Assert.True (On (levels, 2));
		Assert.False (On (levels, 1));
	}

	[Fact]
	public void FeedbackOpensSurveyAndHelpHidesPanel () {
		Add<FinalPage> ("FinalPage").SendMessage ("OnclickLink");
		Assert.Equal ("https://survey.example/feedback-form", Host.OpenedURL);
		var help = Add<HelpMenu> ("Help");
		help.SendMessage ("Onclick");
		Assert.False (help.gameObject.activeSelf);
	}

	[Fact]
	public void LabelsShowSavedNameAndFilePath () {
		PlayerPrefs.SetString ("PlayerName", "walker");
		var name = Add<UILabel> ("Name");
		// The label's existing text is kept, and the saved name is put in front of it, as the
		// expected value shows.
		name.text = " 歡迎";
		name.gameObject.AddComponent<PlayerName> ();
		var path = Add<UILabel> ("Path");
		path.gameObject.AddComponent<PicTrace> ();
		Host.Frame ();
		// The path is saved only after the first frame, so the label must pick up a changed value
		// on a later frame, not only at start.
		PlayerPrefs.SetString ("FilePath", "/photos/1.png");
		Host.Frame ();
		Assert.Equal ("walker 歡迎", name.text);
		Assert.Equal ("/photos/1.png", path.text);
	}

	[Fact]
	public void SlowSkillSlowsFirstActiveMonsterAndRestoresWhileAlive () {
		var all = Make ("AllMoster");
		// An inactive monster comes first under the parent, so the slow must skip it and reach the
		// active one. Clearing enabled stops both monsters' own Update from running.
		Make ("Gone", all, false).AddComponent<Moster> ().enabled = false;
		var monster = Make ("Moster", all).AddComponent<Moster> ();
		monster.enabled = false;
		monster.RotateSpeed = 3;
		monster.MosterHP = 5;
		var skill = Add<SlowSkill> ("SlowSkill");
		skill.AllMoster = all.transform;
		Host.Frame ();
		Assert.Equal (0.05f, monster.RotateSpeed);
		skill.SlowSkillReset ();
		Assert.Equal (3, monster.RotateSpeed);
		// With HP at zero the reset leaves the slowed speed in place; only a living monster gets 3
		// back.
		monster.RotateSpeed = 0.05f;
		monster.MosterHP = 0;
		skill.SlowSkillReset ();
		Assert.Equal (0.05f, monster.RotateSpeed);
	}

	static ParticleSystem Particles (string name) {
		var p = Add<ParticleSystem> (name);
		// A one-second duration lets the 1.1-second run below outlast the particles.
		p.duration = 1;
		return p;
	}

	[Fact]
	public void EffectsEndWithParticlesSortAndShakeStops () {
		var monster = Add<Moster> ("Moster");
		monster.enabled = false;
		monster.HitForce = 4;
		var effect = Particles ("Hit").gameObject.AddComponent<EffectFn> ();
		effect.Moster = monster.gameObject;
		var held = Particles ("Held").gameObject.AddComponent<EffectFn> ();
		held.Moster = monster.gameObject;
		// JustStart marks this effect to stay active after its particles end, unlike the plain hit
		// effect.
		held.JustStart = true;
		var layer = Particles ("Layer").gameObject.AddComponent<EffectLayer2> ();
		var renderer = layer.gameObject.AddComponent<Renderer> ();
		layer.layerName = "Front";
		layer.Sortlayer = 3;
		var shake = Add<Shake> ("Camera");
		shake.shake = 0.5f;
		Host.Frame ();
		Assert.Equal (4, effect.HitForce);
		Assert.Equal ("Front", renderer.sortingLayerName);
		Assert.Equal (3, renderer.sortingOrder);
		Assert.NotEqual (Vector3.zero, shake.transform.localPosition);
		// The first shake frame must move the camera, but by no more than 0.07 units.
		Assert.True (shake.transform.localPosition.magnitude <= 0.07f);
		Host.Run (1.1f);
		Assert.False (effect.gameObject.activeSelf);
		Assert.True (held.gameObject.activeSelf);
		Assert.Equal (0, shake.shake);
		// Once shake has reached zero, the camera position must not change on further frames.
		var rest = shake.transform.localPosition;
		Host.Frame ();
		Assert.Equal (rest, shake.transform.localPosition);
	}

	[Fact]
	public void MonsterTipTurnsWithPlayer () {
		var tip = new GameObject ("Tip", typeof (RectTransform)).AddComponent<ShowMosterTip> ();
		tip.Player = Make ("Player");
		tip.Moster = Make ("Moster");
		tip.Player.transform.localRotation = Quaternion.Euler (0, 90, 0);
		Host.Frame ();
		var expected = Quaternion.Euler (0, 0, -90);
		var turned = tip.GetComponent<RectTransform> ().localRotation;
		// q and -q are the same rotation, so an absolute dot product near 1 checks a match to
		// three places. A yaw of 90 on the player is expected as a roll of -90 on the tip, and the
		// w check rules out an unturned tip.
		Assert.Equal (1, Mathf.Abs (turned.x * expected.x + turned.y * expected.y + turned.z * expected.z + turned.w * expected.w), 3);
		Assert.NotEqual (1, turned.w, 3);
	}

	[Fact]
	public void RedLightShowsAtOneAndAHalfSecondsAndIsGoneAtTwo () {
		var sprite = Add<UISprite> ("RedLight");
		sprite.enabled = false;
		sprite.gameObject.AddComponent<RedLight> ();
		// 1.45 s falls just before the 1.5 s show point and 1.55 s just after. A further 0.5 s
		// reaches 2.05 s, past the point where the component removes itself.
		Host.Run (1.45f);
		Assert.False (sprite.enabled);
		Host.Run (0.1f);
		Assert.True (sprite.enabled);
		Host.Run (0.5f);
		Assert.False (sprite.gameObject.activeSelf || sprite.enabled);
		Assert.Null (sprite.GetComponent<RedLight> ());
	}

	[Fact]
	public void TipHidesAfterShowTimePlusOneBlinks () {
		var tip = Add<Tip2> ("Tip2");
		tip.ICON2 = Add<TweenAlpha> ("Icon").gameObject;
		var blink = Add<TweenAlpha> ("Text");
		blink.eventReceiver = tip.gameObject;
		blink.callWhenFinished = "Finish";
		blink.duration = 0.5f;
		tip.text = blink.gameObject;
		// With 0.5 s blinks, 1.25 s is still before the hide and 1.75 s is after it.
		Host.Run (1.25f);
		Assert.True (tip.gameObject.activeSelf);
		Host.Run (0.5f);
		Assert.False (tip.gameObject.activeSelf);
	}

	[Fact]
	public void ScanStopsAfterSixSeconds () {
		var scan = Add<TweenRotation> ("Scan");
		// A 100 s duration keeps the tween running by itself, so its being disabled at 6.1 s must
		// come from Scanline.
		scan.duration = 100;
		scan.to = new Vector3 (0, 0, 360);
		var line = scan.gameObject.AddComponent<Scanline> ();
		line.ScaneEffect = Make ("Effect");
		Host.Run (5.9f);
		Assert.True (scan.enabled && line.ScaneEffect.activeSelf);
		Host.Run (0.2f);
		Assert.False (scan.enabled || line.ScaneEffect.activeSelf);
	}

	[Fact]
	public void CameraFeedShowsPlayingDeviceCamera () {
		var view = Add<UITexture> ("Feed");
		view.gameObject.AddComponent<Cam> ();
		Host.Frame ();
		// The cast throws if the texture is not a WebCamTexture.
		Assert.True (((WebCamTexture)view.mainTexture).isPlaying);
	}

	[Fact]
	public void IndexCoverTurnsSpriteAndFadeOn () {
		var sprite = Add<UISprite> ("IndexBlack");
		sprite.enabled = false;
		var fade = sprite.gameObject.AddComponent<TweenAlpha> ();
		fade.enabled = false;
		sprite.gameObject.AddComponent<IndexBlack> ();
		Host.Frame ();
		Assert.True (sprite.enabled && fade.enabled);
	}

	[Fact]
	public void GalleryChildShowsNumberedPictureWhenThereIsOne () {
		var gallery = Make ("Gallery");
		for (int i = 0; i < 6; i++) {
			Make ("Pic", Make (i.ToString (), gallery)).AddComponent<SpriteRenderer> ();
		}
		gallery.AddComponent<Gellery_Test> ();
		// After 0.6 s, child i should show picture A (i+1); for example, child 2 gets A (3), and
		// child 5 is left without a sprite.
		Host.Run (0.6f);
		var shown = gallery.GetComponentsInChildren<SpriteRenderer> ();
		Assert.Equal ("A (3)", shown [2].sprite.name);
		Assert.Equal ("A (5)", shown [4].sprite.name);
		Assert.Null (shown [5].sprite);
	}
}

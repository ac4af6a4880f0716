/*
 * Steps frames to check motion and timing scripts: tilt from the accelerometer, rotating and
 * oscillating decorations, a wind zone that follows the cursor, sounds that stop or start after a
 * delay, and the frame-rate label. Most tests run a fixed span of seconds and compare the
 * resulting transform or state.
 */
using UnityEngine;
using Xunit;

public class MotionTests : Play {
	static void Turned (Quaternion expected, Transform t) {
		var q = t.localRotation;
		// q and -q give the same rotation, so the absolute dot product is compared to 1.
		Assert.Equal (1, Mathf.Abs (q.x * expected.x + q.y * expected.y + q.z * expected.z + q.w * expected.w), 3);
	}

	[Fact]
	public void TiltFollowsAccelerationWithinBound () {
		var npc = Add<NPCLook> ("NPC");
		Host.SetAcceleration (Vector3.right);
		Host.Run (1);
		// A quaternion x of about 0.216 matches a 25-degree turn about the x axis. Full
		// acceleration must tilt the object close to that turn and not past it.
		Assert.InRange (npc.transform.rotation.x, 0.2f, 0.216f);
		Host.SetAcceleration (-Vector3.right);
		Host.Run (2);
		Assert.InRange (npc.transform.rotation.x, -0.216f, -0.2f);
	}

	[Fact]
	public void DecorationsMoveAndTurnAsSet () {
		var cursor = Add<CursorOscillation> ("Cursor");
		var pivot = Add<PivotRotation> ("Pivot");
		pivot.rotationSpeed = 90;
		var inner = Add<Rotate> ("Inner");
		inner.Inner = true;
		var turn = Add<Rotate1> ("Turn");
		turn.Inner = true;
		turn.Speed = 2;
		var orbit = Add<Rote> ("Orbit");
		orbit.Axis = Make ("Axis");
		orbit.RotateSpeed = 1.5f;
		orbit.clockwise = true;
		orbit.transform.position = Vector3.right;
		var spin = Add<Rote2D> ("Spin");
		spin.Speed = 90;
		Host.Run (1);
		// One second of the cursor's sine motion gives x = 1 + sin(1).
		Assert.Equal (1 + Mathf.Sin (1), cursor.transform.localPosition.x, 3);
		Turned (Quaternion.Euler (0, 90, 0), pivot.transform);
		Turned (Quaternion.Euler (0, 0, 60), inner.transform);
		Turned (Quaternion.Euler (0, 120, 0), turn.transform);
		// Starting at (1, 0, 0), the orbit around Axis must end a quarter turn away, at (0, 0,
		// -1).
		Assert.True (Vector3.Distance (new Vector3 (0, 0, -1), orbit.transform.position) < 0.01f);
		Turned (Quaternion.Euler (0, 0, 90), spin.transform);
	}

	[Fact]
	public void WindFollowsCursorAndClickPulsesBack () {
		var camera = MainCamera (new Vector3 (0, 0, -10));
		camera.orthographic = true;
		camera.orthographicSize = 640;
		var wind = Make ("Wind").AddComponent<WindZone> ();
		wind.windPulseMagnitude = 10;
		wind.gameObject.AddComponent<EffectTest> ();
		Host.SetMouse (new Vector3 (460, 640, 0), true);
		Host.Frame ();
		// The press is 100 pixels right of centre, so the wind moves to x 100, and its pulse
		// magnitude flips to -10.
		Assert.True (Vector3.Distance (new Vector3 (100, 0, 0), wind.transform.position) < 0.01f);
		Assert.Equal (-10, wind.windPulseMagnitude);
		Host.SetMouse (new Vector3 (460, 640, 0), false);
		Host.Run (0.4f);
		// The pulse flips back to 10 between 0.4 and 0.6 seconds after release.
		Assert.Equal (-10, wind.windPulseMagnitude);
		Host.Run (0.2f);
		Assert.Equal (10, wind.windPulseMagnitude);
	}

	static AudioSource Source (string name, bool on) {
		var source = Add<AudioSource> (name);
		// 22050 samples at 44100 Hz make a half-second clip.
		source.clip = AudioClip.Create (name, 22050, 1, 44100, false);
		source.enabled = on;
		return source;
	}

	[Fact]
	public void ButtonSoundRestartsOnClickAndDelayedSoundTurnsOn () {
		var click = Source ("Click", true);
		click.gameObject.AddComponent<BtnSound> ();
		var later = Source ("Later", false);
		later.gameObject.AddComponent<SoundDelay> ().DelatTime = 0.35f;
		Host.Run (0.3f);
		// The click sound is still on at 0.3 seconds and off by 0.6. The delayed sound turns on
		// after its 0.35-second delay, and its SoundDelay removes itself.
		Assert.True (click.enabled && !later.enabled);
		Host.Run (0.3f);
		Assert.False (click.enabled);
		Assert.True (later.isPlaying);
		Assert.Null (later.GetComponent<SoundDelay> ());
		click.SendMessage ("Onclick");
		Host.Run (0.3f);
		Assert.True (click.isPlaying);
		Host.Run (0.3f);
		Assert.False (click.enabled);
	}

	[Fact]
	public void FpsCounterCapsAtSixtyAndLabelsRate () {
		Add<FPSCounter> ("FPS");
		Host.Run (1);
		Assert.Equal (60, Application.targetFrameRate);
		Assert.Equal ("60.0 fps", GUI.lastText);
	}
}

/*
 * Drives two hand-built scenes through engine frames: a row of hero cards that a drag moves and
 * that then settles on the nearest card, and a mouse-drawn path that grows a spline the player
 * walks along. Each test builds its objects, steps frames through Host and checks positions,
 * labels and animation state.
 */
using UnityEngine;
using Xunit;

public class CarouselTests : Play {
	/// <summary>
	/// The assertions that follow treat this camera's view as one world unit per screen pixel,
	/// centred on screen point (360, 640).
	/// </summary>
	static Camera Flat (string name) {
		var camera = Add<Camera> (name);
		camera.orthographic = true;
		camera.orthographicSize = 640;
		camera.transform.position = new Vector3 (0, 0, -10);
		return camera;
	}

	[Fact]
	public void SwipeTweensRowToNearestCardAndHandsOverBullet () {
		Flat ("UICamera").gameObject.AddComponent<UICamera> ();
		var ui = Add<UIMain> ("UI_Main");
		var row = Make ("Row");
		row.AddComponent<BoxCollider> ();
		row.AddComponent<UIGrid> ().cellWidth = 160;
		for (int i = 0; i < 6; i++) {
			var item = Make ("Item" + i, row);
			item.AddComponent<HeroItem> ();
			Make ("Card", item).AddComponent<UISprite> ().spriteName = "Bullet_" + i;
		}
		var table = row.AddComponent<HeroTable1> ();
		table.titleLabel = Add<UILabel> ("Title");
		table.UIMain = ui;
		Host.Frame ();
		// The cells are 160 wide, and after the first frame item 3 is centred, so the row sits at
		// -3 × 160 = -480.
		Assert.Equal (-480, row.transform.position.x);
		Assert.Equal ("Bullet_3", table.titleLabel.text);
		Assert.Equal (3, ui.BulletType);
		UICamera.Press (new Vector2 (360, 640));
		UICamera.Drag (new Vector2 (300, 640));
		UICamera.Drag (new Vector2 (230, 640));
		// The drag covers 130 pixels, from 360 to 230, and moves the row the same 130 units, to
		// -610.
		Assert.Equal (-610, row.transform.position.x, 3);
		UICamera.Release (new Vector2 (230, 640));
		Host.Frame ();
		// One frame after release, the row has started toward -640, which is item 4 and 30 units
		// away, rather than back toward item 3, which is 130 away.
		Assert.InRange (row.transform.position.x, -620, -611);
		Host.Run (0.1f);
		Assert.Equal (-640, row.transform.position.x, 3);
		Assert.Equal ("Bullet_4", table.titleLabel.text);
		Assert.Equal (0, ui.BulletType);
		Assert.True (row.GetComponent<BoxCollider> ().enabled);
	}

	[Fact]
	public void DrawnPathGrowsSplineThatPlayerWalksToItsEnd () {
		var pen = Make ("Pen");
		var trail = pen.AddComponent<TrailRenderer> ();
		var spline = pen.AddComponent<SplineTrailRenderer> ();
		pen.AddComponent<DrawLine> ().LineCamera = Flat ("LineCamera");
		var player = Add<Player> ("Player");
		player.speed = 100;
		player.trailReference = spline;
		player.anim = player.gameObject.AddComponent<Animation> ();
		for (int i = 0; i <= 20; i++) {
			// There are 21 held-button samples, 10 pixels apart, with y alternating between 640
			// and 644.
			Host.SetMouse (new Vector3 (360 + i * 10, 640 + i % 2 * 4, 0), true);
			Host.Frame ();
		}
		// The last sample, at 560, lies 200 pixels right of centre.
		Assert.True (Vector3.Distance (new Vector3 (200, 0, 1), pen.transform.position) < 0.01f);
		Assert.Equal (21, trail.positionCount);
		Assert.True (spline.spline.knots.Count > 10);
		// Each of the twenty segments is 10 across and 4 up or down, so about 10.77 long; together
		// they make about 215.
		Assert.InRange (spline.spline.Length (), 210, 220);
		Assert.True (player.anim.IsPlaying ("Walk"));
		Assert.True (Vector3.Dot (player.transform.forward, Vector3.right) > 0.9f);
		Assert.InRange (player.transform.position.x, 20, 40);
		Host.SetMouse (new Vector3 (560, 644, 0), false);
		// Once the button is up, three seconds let the player reach the end of the path at x 200
		// and let the trail clear.
		Host.Run (3);
		Assert.Equal (0, trail.positionCount);
		Assert.True (player.anim.IsPlaying ("Idle"));
		Assert.InRange (player.transform.position.x, 199, 200);
	}
}

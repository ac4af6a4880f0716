/*
 * In LateUpdate, appends a knot at the object's position. It adds the first knot at once, and
 * after that only when the object has moved since the last knot.
 */
using UnityEngine;

public class SplineTrailRenderer : MonoBehaviour {
	public CatmullRomSpline spline = new CatmullRomSpline ();
	public float maxLength = 50;

	void LateUpdate () {
		int count = spline.knots.Count;
		if (count == 0 || spline.knots [count - 1].position != transform.position) {
			spline.knots.Add (new Knot (transform.position));
		}
	}
}

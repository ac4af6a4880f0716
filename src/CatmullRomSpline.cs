/*
 * Holds a Catmull-Rom curve through a list of knots and answers position and tangent queries by
 * distance along the curve. Parametrize fills each knot's subknots with sampled points, tangents
 * and running arc length. Find then interpolates linearly between the two subknots that bracket
 * the requested distance.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatmullRomSpline {
	[System.Serializable]
	public struct SubKnot {
		public float distanceFromStart;
		public Vector3 position;
		public Vector3 tangent;
	}

	public List<Knot> knots = new List<Knot> ();

	public float Length () {
		Parametrize ();
		// Fewer than two knots give a length of 0. Otherwise the last knot's distance is the total
		// length.
		return knots.Count < 2 ? 0 : knots [knots.Count - 1].distanceFromStart;
	}

	public Vector3 FindPositionFromDistance (float distance) {
		return Find (distance, false);
	}

	public Vector3 FindTangentFromDistance (float distance) {
		return Find (distance, true);
	}

	Vector3 Find (float distance, bool tangent) {
		if (distance < 0 || distance > Length ()) {
			return Vector3.zero;
		}
		for (int i = 0; i < knots.Count - 1; i++) {
			SubKnot[] sub = knots [i].subKnots;
			for (int j = 0; j < sub.Length - 1; j++) {
				if (distance <= sub [j + 1].distanceFromStart) {
					float span = sub [j + 1].distanceFromStart - sub [j].distanceFromStart;
					// For example, subknots at distances 2 and 4 with a requested distance of 3
					// give t = 0.5. A zero-length span takes the first subknot.
					float t = span > 0 ? (distance - sub [j].distanceFromStart) / span : 0;
					return tangent ? Vector3.Lerp (sub [j].tangent, sub [j + 1].tangent, t).normalized : Vector3.Lerp (sub [j].position, sub [j + 1].position, t);
				}
			}
		}
		return Vector3.zero;
	}

	// Samples each segment at its knot's subknots, measuring the distance along the curve.
	void Parametrize () {
		// Recomputes only while some knot has a negative distanceFromStart. A full pass leaves
		// every knot at 0 or more, so later calls return here.
		if (!knots.Exists (k => k.distanceFromStart < 0)) {
			return;
		}
		float distance = 0;
		knots [0].distanceFromStart = 0;
		for (int i = 0; i < knots.Count - 1; i++) {
			// At the ends, the end knot stands in for the missing neighbour: segment 0 uses p0 =
			// p1, and the last segment uses p3 = p2.
			Vector3 p0 = knots [Mathf.Max (i - 1, 0)].position, p1 = knots [i].position;
			Vector3 p2 = knots [i + 1].position, p3 = knots [Mathf.Min (i + 2, knots.Count - 1)].position;
			SubKnot[] sub = knots [i].subKnots;
			for (int j = 0; j < sub.Length; j++) {
				float t = (float)j / (sub.Length - 1);
				Vector3 position = 0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * t * t + (3 * p1 - p0 - 3 * p2 + p3) * t * t * t);
				// A segment's first subknot lies on the same point as the previous segment's last
				// subknot, so it adds no distance.
				if (j > 0) {
					distance += Vector3.Distance (sub [j - 1].position, position);
				}
				sub [j].position = position;
				sub [j].tangent = 0.5f * ((p2 - p0) + 2 * (2 * p0 - 5 * p1 + 4 * p2 - p3) * t + 3 * (3 * p1 - p0 - 3 * p2 + p3) * t * t);
				sub [j].distanceFromStart = distance;
			}
			knots [i + 1].distanceFromStart = distance;
		}
	}
}

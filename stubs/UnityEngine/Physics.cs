// Stand-in for the engine's physics and cameras: colliders, triggers, rigidbodies, raycasts, camera rays and frustum.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Behaviour {
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		// The world-space box around the collider's eight transformed corners.
		public override Bounds bounds {
			get {
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				for (int i = 0; i < 8; i++) {
					var corner = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
					lo = Vector3.Min(lo, corner);
					hi = Vector3.Max(hi, corner);
				}
				return new Bounds((lo + hi) / 2, hi - lo);
			}
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		/// <summary>
		/// The force is scaled by a fixed 0.02 and mass plays no part, which matches Unity's
		/// default ForceMode.Force only for a body of mass 1 with the default fixed time step.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force * 0.02f; }
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics {
		internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static Collider[] Colliders() {
			return Host.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (var c in Colliders()) {
				float d;
				// Only the collider's axis-aligned bounds are tested, so a rotated BoxCollider is
				// hit anywhere in its enclosing box, unlike Unity, which tests the collider's own
				// oriented shape; there is no layer mask and trigger colliders are not skipped.
				if (c.bounds.IntersectRay(ray, out d) && d <= maxDistance && d < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
			}
			return hitInfo.collider != null;
		}

		// Pulls non-kinematic bodies down and moves them by their velocity, then sends trigger Enter, Stay and Exit for overlapping colliders.
		internal static void Step(float dt) {
			foreach (var body in Host.Live().SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => !b.isKinematic).ToArray()) {
				body.velocity.y -= 9.81f * dt;
				body.transform.position += body.velocity * dt;
			}
			var colliders = Colliders();
			var bounds = colliders.Select(c => c.bounds).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			// Every pair of overlapping enabled colliders gets trigger messages here, unlike
			// Unity, which needs one of them to be a trigger and a Rigidbody involved; colliders
			// are also never pushed apart.
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
					if (bounds[i].Intersects(bounds[j])) now.Add((colliders[i], colliders[j]));
			foreach (var pair in contacts.Except(now).ToArray()) {
				contacts.Remove(pair);
				if (colliders.Contains(pair.Item1) && colliders.Contains(pair.Item2)) Notify(pair, "OnTriggerExit");
			}
			foreach (var pair in now) Notify(pair, contacts.Add(pair) ? "OnTriggerEnter" : "OnTriggerStay");
		}

		static void Notify((Collider, Collider) pair, string message) {
			if (pair.Item1.destroyed || pair.Item2.destroyed) return;
			Host.Broadcast(pair.Item1.gameObject, message, pair.Item2);
			Host.Broadcast(pair.Item2.gameObject, message, pair.Item1);
		}
	}

	public static class Screen {
		public static int width = 720, height = 1280;
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5;
		public bool orthographic;

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		public static Camera main {
			get { return Host.Live().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
		}

		// Half the view's width and height at one unit in front of the camera, or its half size when orthographic.
		Vector2 Half() {
			float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector2(h * aspect, h);
		}

		Vector2 Viewport(Vector3 screen) { return new Vector2(screen.x / pixelWidth * 2 - 1, screen.y / pixelHeight * 2 - 1); }

		public Ray ScreenPointToRay(Vector3 position) {
			var v = Viewport(position);
			var h = Half();
			if (orthographic)
				return new Ray(transform.position + transform.rotation * new Vector3(v.x * h.x, v.y * h.y, nearClipPlane), transform.forward);
			var local = new Vector3(v.x * h.x, v.y * h.y, 1);
			return new Ray(transform.position + transform.rotation * (local * nearClipPlane), transform.rotation * local);
		}

		// The screen point's z is the distance in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			var v = Viewport(position);
			var h = Half();
			float depth = orthographic ? 1 : position.z;
			return transform.position + transform.rotation * new Vector3(v.x * h.x * depth, v.y * h.y * depth, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			var h = Half();
			float depth = orthographic ? 1 : local.z;
			return new Vector3((local.x / depth / h.x + 1) / 2 * pixelWidth, (local.y / depth / h.y + 1) / 2 * pixelHeight, local.z);
		}

		// Left, right, bottom, top, near and far planes, their normals pointing inward.
		internal Plane[] FrustumPlanes() {
			var h = Half();
			var q = transform.rotation;
			var p = transform.position;
			var sides = orthographic
				? new[] { new Plane(q * Vector3.right, p - q * Vector3.right * h.x), new Plane(q * -Vector3.right, p + q * Vector3.right * h.x),
					new Plane(q * Vector3.up, p - q * Vector3.up * h.y), new Plane(q * Vector3.down, p + q * Vector3.up * h.y) }
				: new[] { new Plane(q * new Vector3(1, 0, h.x), p), new Plane(q * new Vector3(-1, 0, h.x), p),
					new Plane(q * new Vector3(0, 1, h.y), p), new Plane(q * new Vector3(0, -1, h.y), p) };
			return sides.Concat(new[] { new Plane(transform.forward, p + transform.forward * nearClipPlane),
				new Plane(-transform.forward, p + transform.forward * farClipPlane) }).ToArray();
		}
	}

	public static class GeometryUtility {
		public static Plane[] CalculateFrustumPlanes(Camera camera) { return camera.FrustumPlanes(); }

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) {
			foreach (var plane in planes) {
				var n = plane.normal;
				var far = bounds.center + Vector3.Scale(bounds.extents, new Vector3(Math.Sign(n.x), Math.Sign(n.y), Math.Sign(n.z)));
				if (plane.GetDistanceToPoint(far) < 0) return false;
			}
			return true;
		}
	}
}

/*
 * Tests whether a collider's bounding box touches a camera's view frustum, optionally with the box
 * scaled first.
 */
using UnityEngine;

public static class ColliderExtensions {
	public static bool IsVisibleFrom(this Collider collider, Camera camera){
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes (camera);
		return GeometryUtility.TestPlanesAABB (planes, collider.bounds);
	}
	public static bool IsVisibleFrom(this Collider collider, Camera camera, float safeZone){
		// safeZone scales the size around the same center, so 0.5 halves each side.
		Bounds b = new Bounds (collider.bounds.center, collider.bounds.size * safeZone);
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes (camera);
		return GeometryUtility.TestPlanesAABB (planes, b);
	}
}

/*
 * Turns its object every frame to face target, whenever a target is set.
 */
using UnityEngine;

public class LookAtTip : MonoBehaviour {
	public Transform target;

	void Update () {
		if (target != null) {
			transform.LookAt (target);
		}
	}
}

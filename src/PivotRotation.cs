using UnityEngine;

public class PivotRotation : MonoBehaviour {
	
	
	public Vector3 rotationAxis = Vector3.up;
	public float rotationSpeed = 1.0f;
	
	
	
	
	
	// Update is called once per frame
	void Update () {
		
		// Degrees per second. A speed of 90 about up turns a quarter per second.
		transform.Rotate(rotationAxis * rotationSpeed * Time.deltaTime);
	
	}
}

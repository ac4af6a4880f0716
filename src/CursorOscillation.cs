/*
 * Moves the object back and forth along an axis with a sine wave around its starting local
 * position, recomputing the position in Awake, Start and every frame.
 */
using UnityEngine;

public class CursorOscillation : MonoBehaviour {
	
	
	private Vector3 initialLocalPos;
	public Vector3 axis = Vector3.right;
	public float speed = 1.0f;
	public float amplitude = 1.0f;
	public float offset = 1.0f;
	
	void Awake() {
		initialLocalPos = transform.localPosition;
		Oscillate();
	}
	
	// Use this for initialization
	void Start () {
		Oscillate();
	
	}
	
	// Update is called once per frame
	void Update () {
		Oscillate();
	
	}
	
	void Oscillate() {
		// For example, with axis right and offset 1 and amplitude 1, x swings between 0 and 2
		// units from the start.
		transform.localPosition = initialLocalPos + axis*offset + axis*Mathf.Sin(Time.time * speed) * amplitude;
	}
	
}

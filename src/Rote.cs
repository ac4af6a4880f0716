using UnityEngine;

public class Rote : MonoBehaviour {
	public GameObject Axis;
	public float RotateSpeed;
	public bool clockwise;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (clockwise) {
			// RotateSpeed is degrees per frame, not scaled by time, so speed depends on frame
			// rate.
			transform.RotateAround (Axis.transform.position, Vector3.up, RotateSpeed);		
		} else {
			transform.RotateAround(Axis.transform.position,-Vector3.up, RotateSpeed);		
		}

	}
}

using UnityEngine;

public class Rote2D : MonoBehaviour {
	public float Speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the local z axis at Speed degrees per second.
		gameObject.transform.Rotate (Vector3.forward*Time.deltaTime*Speed);
	}
}

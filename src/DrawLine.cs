using UnityEngine;

public class DrawLine : MonoBehaviour {
	public Camera LineCamera;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// While the button is held the trail follows the cursor at a fixed z of 1.
		if (Input.GetMouseButton (0)) {
			Vector3 mousePos = LineCamera.ScreenToWorldPoint (Input.mousePosition);
			gameObject.transform.position =new Vector3(mousePos.x,mousePos.y,1);
		} 
		else if (Input.GetMouseButtonUp (0)) {

			// Clearing on release keeps the next stroke from joining the last one.
			gameObject.GetComponent<TrailRenderer> ().Clear();
		}
	}
}

/*
 * Tilts this object by the device's sideways acceleration, nudging the x component of a stored
 * rotation.
 */
using UnityEngine;

public class NPCLook : MonoBehaviour {
    Quaternion Rotation;

    int time;
	// Use this for initialization
	void Start () {
        Rotation = gameObject.transform.rotation;
    }
	
	// Update is called once per frame
	void Update () {
        // Steps stop once x passes ±0.2 in the tilt direction; at acceleration 0.5 and 60 fps,
        // each frame adds 0.0075.
        if (Input.acceleration.x >= 0 && Rotation.x <= .2f)
        {
            Rotation.x += Input.acceleration.x * 0.9f * Time.deltaTime;
        }
        else if (Input.acceleration.x <= 0 && Rotation.x >= -.2f)
        {
            Rotation.x += Input.acceleration.x * 0.9f * Time.deltaTime;
        }

        gameObject.transform.rotation = Rotation;
    }
}

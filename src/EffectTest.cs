/*
 * Moves this object to the mouse on the z = 0 plane and briefly reverses its WindZone pulse on
 * each left click.
 */
using UnityEngine;

public class EffectTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        Vector3 CursorPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        CursorPosition.z = 0;
        transform.position = CursorPosition;

        if (Input.GetMouseButtonDown(0))
        {
            this.gameObject.GetComponent<WindZone>().windPulseMagnitude = -10f;
            // A second click inside the half second is restored by the earlier timer, since Reset
            // cancels every pending call.
            Invoke("Reset", 0.5f);
        }
    }

    void Reset()
    {
        this.gameObject.GetComponent<WindZone>().windPulseMagnitude = 10f;
        CancelInvoke("Reset");
    }
}

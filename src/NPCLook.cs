using UnityEngine;

public class NPCLook : MonoBehaviour {
    Quaternion GRotat;

    int time;
	// Use this for initialization
	void Start () {
        GRotat = gameObject.transform.rotation;
    }
	
	// Update is called once per frame
	void Update () {
        // Tilt changes only the stored quaternion's x. The bound is checked before adding, so x
        // can pass ±0.2 by one frame's step.
        if (Input.acceleration.x >= 0 && GRotat.x <= .2f)
        {
            GRotat.x += Input.acceleration.x * 0.9f * Time.deltaTime;
        }
        else if (Input.acceleration.x <= 0 && GRotat.x >= -.2f)
        {
            GRotat.x += Input.acceleration.x * 0.9f * Time.deltaTime;
        }

        gameObject.transform.rotation = GRotat;
    }
}

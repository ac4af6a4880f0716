using UnityEngine;

public class SoundDelay : MonoBehaviour {

	private float Elapsed;
	public float DelatTime;
	
	// Use this for initialization
	void Start () {
		// Ticks every 0.1 s. With DelatTime 0.35 the sound turns on at the fourth tick, about 0.4
		// s.
		InvokeRepeating ("Timer", 0.1f, 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void Timer()
	{
		Elapsed += 0.1f;
		if (Elapsed >= DelatTime) {
			gameObject.GetComponent<AudioSource>().enabled = true;
			// Removing only this component ends the repeating Timer calls.
			Destroy(this);
		}
	}
}

using UnityEngine;

public class Shake : MonoBehaviour {

	// How long the object should shake for.
	public float shake = 0f;
	// Amplitude of the shake. A larger value shakes the camera harder.
	float shakeAmount = 0.07f;
	/// <summary>
	/// Seconds of shake removed per second; 1 means shake counts down in real time.
	/// </summary>
	float decreaseFactor = 1.0f;

	// Use this for initialization
	void Start () {
	}

	void Update () {
		if (shake > 0) {
			// Offsets around the local origin, so the object's resting local position must be
			// zero.
			gameObject.transform.localPosition = Random.insideUnitSphere* shakeAmount;
			shake -= Time.deltaTime * decreaseFactor;
		} else {
			shake = 0f;
			gameObject.transform.localPosition = Vector3.zero;
		}
	}
}

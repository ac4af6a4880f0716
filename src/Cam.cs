using UnityEngine;

public class Cam : MonoBehaviour {
	WebCamTexture camTexture;

	// Use this for initialization
	void Start () {
        // The default constructor uses the device's default camera, and its feed becomes this UI
        // texture.
        camTexture = new WebCamTexture();
        gameObject.GetComponent<UITexture>().mainTexture = camTexture;
        camTexture.Play();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy () {
		if (camTexture != null)
			camTexture.Stop();
	}
}

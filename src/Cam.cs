using UnityEngine;

public class Cam : MonoBehaviour {
	WebCamTexture wt;

	// Use this for initialization
	void Start () {
        // The default constructor uses the device's default camera, and its feed becomes this UI
        // texture.
        wt = new WebCamTexture();
        gameObject.GetComponent<UITexture>().mainTexture = wt;
        wt.Play();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnDestroy () {
		if (wt != null)
			wt.Stop();
	}
}

using UnityEngine;

public class Cam : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The default constructor uses the device's default camera, and its feed becomes this UI
        // texture.
        WebCamTexture wt = new WebCamTexture();
        gameObject.GetComponent<UITexture>().mainTexture = wt;
        wt.Play();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class PicTrace : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Polls every frame so the label shows FilePath as soon as it is saved.
		gameObject.GetComponent<UILabel> ().text = PlayerPrefs.GetString ("FilePath");
	
	}
}

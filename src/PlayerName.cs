using UnityEngine;

public class PlayerName : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The saved name goes in front of whatever text the label already holds.
        gameObject.GetComponent<UILabel>().text = PlayerPrefs.GetString("PlayerName") + gameObject.GetComponent<UILabel>().text;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

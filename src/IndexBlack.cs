using UnityEngine;

public class IndexBlack : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // The sprite and its alpha tween are switched on together, so the cover fades at scene
        // start.
        gameObject.GetComponent<UISprite>().enabled = true;
        gameObject.GetComponent<TweenAlpha>().enabled = true;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

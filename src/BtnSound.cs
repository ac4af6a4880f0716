using UnityEngine;

public class BtnSound : MonoBehaviour {


	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // A finished source is switched off, so Onclick's re-enable always starts from a disabled
        // state.
        if (gameObject.GetComponent<AudioSource>().isPlaying == false)
        {
            gameObject.GetComponent<AudioSource>().enabled = false;
        }
    }

    void Onclick()
    {
        // Off then on within one call, so the source is re-enabled fresh on every click.
        gameObject.GetComponent<AudioSource>().enabled = false;
        gameObject.GetComponent<AudioSource>().enabled = true;
    }
}

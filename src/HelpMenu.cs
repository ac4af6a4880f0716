using UnityEngine;

public class HelpMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Hides the panel this script sits on, and nothing here turns it back on.
    /// </summary>
    void Onclick()
    {
        this.gameObject.SetActive(false);
    }
}

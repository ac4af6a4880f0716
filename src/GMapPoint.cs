/*
 * Each frame, shows the child picked by the saved UseLevelIndex and hides the child just before
 * it.
 */
using UnityEngine;

public class GMapPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {

        if (PlayerPrefs.HasKey("UseLevelIndex"))
        {
            // The stored value is one above the child index: 3 gives index 2, hiding child 1 and
            // showing child 2.
            int index = PlayerPrefs.GetInt("UseLevelIndex") - 1;
            if (index < 1)
            {
                this.gameObject.transform.GetChild(index).gameObject.SetActive(true);
            }
            else
            {
                this.gameObject.transform.GetChild(index-1).gameObject.SetActive(false);
                this.gameObject.transform.GetChild(index).gameObject.SetActive(true);
            }
        }

        

    }
}

/*
 * Shows a red overlay sprite once per attack. The sprite turns on after 1.5 s, and at 2 s the
 * object hides and removes this component.
 */
using UnityEngine;

public class RedLight : MonoBehaviour {

    float Timer;
    bool First = false;
    // Use this for initialization
    void Start () {
        InvokeRepeating("StartPlay", 0.1f, 0.1f);
        InvokeRepeating("Disappear", 2.0f, 2.0f);
    }
	
	// Update is called once per frame
	void Update () {
	}

    private void StartPlay()
    {
        if (!First)
        {
            this.Timer += 0.1f;
            if (this.Timer >= 1.5f)
            {
                gameObject.GetComponent<UISprite>().enabled = true;
                this.Timer = 0.0f;
                First = true;
            }
        }
    }

    void Disappear()
    {
        gameObject.SetActive(false);
        gameObject.GetComponent<UISprite>().enabled = false;
        First = false;
        // Removing the component stops both repeating calls, so the next attack's AddComponent
        // starts a new cycle.
        Destroy(gameObject.GetComponent<RedLight>());
    }

}

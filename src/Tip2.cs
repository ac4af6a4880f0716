/*
 * Hides this tip after repeated Finish calls and rewinds both fade tweens on every call.
 */
using UnityEngine;

public class Tip2 : MonoBehaviour {

    public GameObject ICON2;
    public GameObject text;
    public int ShowTime = 2;
    int counter=0;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Finish()
    {
        // With ShowTime 2, calls one and two count up to 2 and the third call hides the tip.
        if (counter >= ShowTime)
        {
            counter = 0;
            this.gameObject.SetActive(false);
        }
        else
        {
            counter++;
        }
        text.GetComponent<TweenAlpha>().Reset();
        ICON2.GetComponent<TweenAlpha>().Reset();
    }
}

/*
 * Stops this object's rotation tween and hides ScaneEffect once the tween has been on for six
 * checked seconds.
 */
using UnityEngine;

public class Scanline : MonoBehaviour {

    public GameObject ScaneEffect;
    int Timer;
	// Use this for initialization
	void Start () {
        InvokeRepeating("CloseTweenRotae",1,1);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void CloseTweenRotae()
    {
        if (gameObject.GetComponent<TweenRotation>().enabled == true)
        {
            // Only seconds with the tween enabled count, and the count carries over if the tween
            // is switched off early.
            Timer++;
            if (Timer >= 6)
            {
                gameObject.GetComponent<TweenRotation>().enabled = false;
                ScaneEffect.SetActive(false);
                Timer = 0;
            }
        }
    }

}

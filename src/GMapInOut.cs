using UnityEngine;

public class GMapInOut : MonoBehaviour {
    public GameObject Main;

    // Use this for initialization
    void Start () {
        InvokeRepeating("Reset", 6.0f, 6.0f);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// While the player stays inside, this trigger's name becomes Main's map index on every physics
    /// step.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            this.Main.GetComponent<Main>().GMapIndex = this.gameObject.name;
        }
    }

    /// <summary>
    /// Cleared every 6 s, and OnTriggerStay fills it again while the player remains inside.
    /// </summary>
    void Reset()
    {
        this.Main.GetComponent<Main>().GMapIndex = string.Empty;
    }
}

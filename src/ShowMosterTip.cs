using UnityEngine;

public class ShowMosterTip : MonoBehaviour {
	public GameObject Player;
	public GameObject Moster;
	public GameObject ShowMosterTip2;
	public GameObject PP;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Moster != null) {
		// Uses the quaternion's y component, not an angle; y of 0.25 gives -90 degrees.
		gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3 (0, 0, -Player.transform.localRotation.y * 360));
		} 

	
	}
}

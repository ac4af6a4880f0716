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
		gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3 (0, 0, -Player.transform.localEulerAngles.y));
		} 

	
	}
}

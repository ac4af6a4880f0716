using UnityEngine;

public class Gellery_Test : MonoBehaviour {
	private int index=1;

	// Use this for initialization
	void Start () {
		Invoke ("ChangePic", 0.5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void ChangePic(){
		// Each child gets the next numbered image, e.g. the third child loads "A (3)".
		foreach (Transform child in gameObject.transform) {
			child.GetChild(0).GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Test_Pic/PIC/A ("+index+")");
			Debug.Log("Test_Pic/PIC/A ("+index+")");
			index++;
		}

	}
}

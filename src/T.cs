using UnityEngine;
using System.Collections;

public class T : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string url = "https://game-data.example/GPSPoint.php";
		WWW www = new WWW(url);
		
		StartCoroutine(WaitForRequest(www));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Waits for the request started in Start, then logs the reply or the error text.
	/// </summary>
	private IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		
		// check for errors
		if (www.error == null)
		{
			Debug.Log("WWW Ok!: " + www.data);
		} else {
			Debug.Log("WWW Error: "+ www.error);
		}    
	}
}

/*
 * Runs a login screen. LoginClick rejects an empty name with an error panel and otherwise posts it
 * as userid. A response without error saves the name as PlayerName and allows login. Update loads
 * the next scene only once, after both the login and TwennFinish have happened. The scene is Map
 * if the Teach pref is "true" and Teach_3 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class IndexConnect : MonoBehaviour {

	public GameObject InputText;
	public GameObject Error;
	public GameObject ErrorIcon;
	public GameObject ErrorText;
	public GameObject Loading;
	private string ID;
	private string LoginPath = "https://game-data.example/Unity/ULogin.php";
	private bool finished;//第一個事件
	private bool finished2;//第二個事件
	private bool CanLogin;
	private bool MakeOnce;//只做一次
	private string MyEnterString  = string.Empty;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// MakeOnce keeps the scene load from being requested again on later frames.
		if (finished && finished2 && CanLogin && !MakeOnce) {
			MakeOnce = true;
			SceneManager.LoadScene (PlayerPrefs.GetString ("Teach") == "true" ? "Map" : "Teach_3");
		}
	}

	public void LoginClick()
	{
		MyEnterString = InputText.GetComponent<Text> ().text;
		if (MyEnterString == string.Empty) {
			ShowError ("請輸入名稱");
			return;
		}
		ID = MyEnterString;
		Loading.SetActive (true);
		StartCoroutine (Login ());
	}

	IEnumerator Login()
	{
		WWWForm form = new WWWForm ();
		form.AddField ("userid", ID);
		WWW www = new WWW (LoginPath, form);
		yield return www;
		if (www.error == null) {
			PlayerPrefs.SetString ("PlayerName", ID);
			CanLogin = true;
		} else {
			// CanLogin stays false, so the user can click again to retry.
			ShowError (www.error);
		}
	}
	
	private void ShowError(string message)
	{
		Loading.SetActive (false);
		Error.SetActive (true);
		ErrorIcon.SetActive (true);
		ErrorText.GetComponent<Text> ().text = message;
	}

	public void TwennFinish()
	{
		finished = true;
		finished2 = true;
	}
	
	
}

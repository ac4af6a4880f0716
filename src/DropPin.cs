/*
 * Fetches the day's point list as JSON, retrying every two seconds until it arrives, and places
 * one object per entry under this object at its GPS position. Each entry's texts are kept in
 * arrays indexed by its ID, and that ID is also the object's name. Class-4 entries are collected
 * and handed to MainMission, which decides which of them show. UI buttons pass a pin object back:
 * one path shows its title and message, another refreshes counts from the server before showing
 * details, and a vote raises a count once per pin, undone if the post fails.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;
using System;
using Random=UnityEngine.Random;

public class DropPin : MonoBehaviour {
	Coroutine Load;
	string UpdateWWW = "https://game-server.example/api/GPSPoint.php";
	string AddNumerWWW = "https://game-server.example/api/AddNumer.php";

	JsonData jsonData;
	JsonData jsonData2;

	public GameObject[] prefab;
	public GameObject[] prefab2;

	private int Level = 1;
	private string[] Title;
	private string[] Content;
	public string[] Class;
	private string[] CreateDate;
	private string[] Number;
	private string[] gcch_id;
	/// <summary>
	/// Which prefab2 entry class-0 points use; drawn again as 0 or 1 for each class-0 entry while
	/// Level is at most 3.
	/// </summary>
	private int MIndex;


	Camera cameraobj;
	Quaternion Rotation;

	[HideInInspector]
	public List<GameObject> ClassA;
	[HideInInspector]
	public List<GameObject> ClassB;
	[HideInInspector]
	public List<GameObject> ClassC;

	bool isPaused;
	//訊息
	public GameObject Loading;


	public GameObject MessageBox;
	public GameObject MessageBox2;

	public GameObject TitleText;
	public GameObject ContentText;
	public GameObject MainMission;
	private GameObject NowPin;

	public GameObject TitleText2;
	public GameObject UserNameText2;
	public GameObject ContentText2;
	public GameObject NumberText2;
	public GameObject CreateDateText2;

	private int NowAddIndex;
	private string User;
	private string NewNumber;
	/// <summary>
	/// Name of the last pin passed to ShowMessageBox2; AddNumer and its post use it as the pin's
	/// ID.
	/// </summary>
	private string BtnName;

	Coroutine Load2;

	public GameObject HasAdd;

	// Use this for initialization
	void Start () {
		// An eight-digit year-month-day stamp names the day's JSON file; JSONUpodate builds the
		// same URL.
		string Now = DateTime.Now.ToString ("yyyyMMdd");
		string url = "https://game-server.example/api/gps/" + Now + ".json";
		WWW www = new WWW (url);

		Loading.SetActive (true);
		Load = StartCoroutine (WaitForRequest (www));

		cameraobj = GameObject.Find ("CameraMask").GetComponent<Camera> ();
		// This rotation is reapplied in every LateUpdate.
		Rotation = cameraobj.gameObject.transform.rotation;


		ClassA = new List<GameObject>();
		ClassB = new List<GameObject>();
		ClassC = new List<GameObject>();
	}

	void OnApplicationPause(){
		isPaused = true;
	}

	/// <summary>
	/// After a pause, the next focus reloads the Map scene instead of resuming.
	/// </summary>
	void OnApplicationFocus(){
		if (isPaused) {
			isPaused = false;
			SceneManager.LoadScene ("Map");
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	void LateUpdate () {
		// Runs after all Update calls, so any rotation given to the camera that frame is undone
		// before rendering.
		cameraobj.gameObject.transform.rotation = Rotation;
	}

	IEnumerator WaitForRequest(WWW www)
	{
		// On error it waits two seconds and retries the same URL with a fresh request; on success
		// it builds the points and stops itself through Load.
		for(;;){
			yield return www;
			
			if(www.error == null)
			{
				Debug.Log("WWW Ok!: " + www.text);
				jsonData = JsonMapper.ToObject(www.text);
				CreatePoint();
				StopCoroutine (Load);
			}
			else 
			{
				Debug.Log("WWW Error: "+ www.error);
				yield return new WaitForSeconds(2);
				www = new WWW (www.url);
			}    
		}
	}





	void CreatePoint(){
		// The arrays are sized by entry count but indexed by each entry's ID, so every ID has to
		// stay below the count.
		Title = new string[jsonData.Count];
		Content = new string[jsonData.Count];
		Class = new string[jsonData.Count];
		CreateDate = new string[jsonData.Count];
		Number = new string[jsonData.Count];
		gcch_id = new string[jsonData.Count];
		for (int i = 0; i < jsonData.Count - 1; i++) {
			int Index = int.Parse (jsonData [i] ["Class"].ToString ());

			// GPS holds longitude, then latitude, separated by a comma.
			string[] GPS = jsonData [i] ["GPS"].ToString ().Split(',');

			float Lat = float.Parse (GPS [1]); //緯度
			float Long = float.Parse (GPS [0]); //經度

			GoShared.Coordinates PointGPS = new GoShared.Coordinates (Lat, Long, 0.0f);
			Vector3 Pos = PointGPS.convertCoordinateToVector (0f);
			Pos.y = 0.9f;
			// Classes 0 and 1 sit at height 0; all others float at 0.9.
			Pos.y = Index == 1 || Index == 0 ? 0 : Pos.y;

			// Class 0 has no fixed prefab: slot 0 is overwritten with prefab2[MIndex].
			if(Index == 0){
                if (Level <= 3)
                {
                    MIndex = Random.Range(0, 2);
                }
                prefab[0] = prefab2[MIndex];
			}

			// An Euler x of -180+270 is a 90-degree tilt; classes 0 and 1 are reset to identity
			// below.
			GameObject Point = Instantiate (prefab [Index], Pos, Quaternion.Euler (new Vector3 (-180 + 270, 0, 0)));
			Point.transform.parent = this.gameObject.transform;
			Point.name = jsonData [i] ["ID"].ToString ();
			// Other classes shrink to 0.4 of the prefab scale (0.8 × 0.5); classes 0 and 1 get
			// unit scale.
			Point.transform.localScale = Point.transform.localScale * 0.8f * 0.5f;
			Point.transform.localScale = Index == 1 || Index == 0 ? Vector3.one : Point.transform.localScale;
			Point.transform.rotation = Index == 1 || Index == 0 ? Quaternion.identity : Point.transform.rotation;

			// The UI methods parse Point.name back from the button objects they receive.
			Title[int.Parse(Point.name)] = jsonData [i] ["Title"].ToString ();
			Content[int.Parse(Point.name)] = jsonData [i] ["Message"].ToString ();
			Class[int.Parse(Point.name)] = jsonData [i] ["Class"].ToString ();
			// Only class 2 carries a number, a date cut to its first ten characters, and a
			// gcch_id; other classes get empty strings.
			if (Index == 2) {
				Number [int.Parse (Point.name)] = jsonData [i] ["Number"].ToString ();
				CreateDate [int.Parse (Point.name)] = jsonData [i] ["CreateDate"].ToString ().Substring (0, 10);
				gcch_id [int.Parse (Point.name)] = jsonData [i] ["gcch_id"].ToString ();
			} else {
				Number [int.Parse (Point.name)] =String.Empty;
				CreateDate [int.Parse (Point.name)] = String.Empty;
				gcch_id [int.Parse (Point.name)] = String.Empty;
			}

			if (Index == 4) {
				ClassA.Add (Point);
			}
			if (Index == 3) {
				ClassB.Add (Point);
			}
			if (Index == 2) {
				ClassC.Add (Point);
			}

			// A point whose ID exists as a PlayerPrefs key starts hidden.
			if (PlayerPrefs.HasKey (jsonData [i] ["ID"].ToString ())) {
				Point.SetActive (false);
			}
		}

		// Loading stays shown until the points are built; ClassA then goes to MainMission, which
		// hides them and shows only the current mission pin.
		Loading.SetActive (false);
		//通知主要任務
		GameObject.Find("Main_Mission").GetComponent<MainMission>().LoadedAndStart(ClassA);
	}

	/// <summary>
	/// Does nothing while the box is open; NowPin must be set here before CloseMessageBox reads it.
	/// </summary>
	public void ShowMessageBox(GameObject btn){
		if (!MessageBox.activeSelf) {
			MessageBox.SetActive (true);

			TitleText.GetComponent<Text> ().text = Title [int.Parse (btn.name)];
			ContentText.GetComponent<Text> ().text = Content [int.Parse (btn.name)];
			NowPin = btn;
		}
	}

	public void CloseMessageBox(){
		MessageBox.SetActive (false);

		// Closing the box of the current mission pin starts that mission.
		if (NowPin.name == MainMission.GetComponent<MainMission> ().NowMissionPin.name) {
			MainMission.GetComponent<MainMission> ().MissionGO (int.Parse (MainMission.GetComponent<MainMission> ().NowMissionPin.name));
		}
	}

	public void ShowMessageBox2(GameObject btn){
		if (!MessageBox2.activeSelf) {
			Loading.SetActive (true);

			BtnName = btn.name;
			StartCoroutine ("JSONUpodate");
		}
	}

	/// <summary>
	/// The update endpoint's reply is only logged; the day's file is then fetched again so the
	/// counts match the server.
	/// </summary>
	public IEnumerator JSONUpodate(){ 
		WWW www = new WWW (UpdateWWW);
		yield return www;

		Debug.Log (www.text);

		string Now = DateTime.Now.ToString ("yyyyMMdd");
		string url = "https://game-server.example/api/gps/" + Now + ".json";
		WWW www2 = new WWW (url);
		Load2 = StartCoroutine (WaitForRequest2 (www2));
	}

	IEnumerator WaitForRequest2(WWW www)
	{
		for(;;){
			yield return www;

			if(www.error == null)
			{
				Debug.Log("WWW Ok!: " + www.text);
				jsonData2 = JsonMapper.ToObject(www.text);

				// Only Number is refreshed, keyed by ID; titles, messages and dates keep their
				// first-load values.
				for (int i = 0; i < jsonData2.Count - 1; i++) {
					int Index = int.Parse (jsonData2 [i] ["Class"].ToString ());
					if (Index == 2) {
						Number [int.Parse (jsonData2 [i] ["ID"].ToString ())] = jsonData2 [i] ["Number"].ToString ();
					} else {
						Number [int.Parse (jsonData2 [i] ["ID"].ToString ())] = String.Empty;
					}
				}

				MessageBox2.SetActive (true);

				TitleText2.GetComponent<Text> ().text = Title [int.Parse (BtnName)];
				UserNameText2.GetComponent<Text> ().text = gcch_id [int.Parse (BtnName)];
				ContentText2.GetComponent<Text> ().text = Content [int.Parse (BtnName)];
				NumberText2.GetComponent<Text> ().text = Number [int.Parse (BtnName)];
				CreateDateText2.GetComponent<Text> ().text = CreateDate [int.Parse (BtnName)];

				// User is posted as gcch_id by AddNumer2.
				NowAddIndex = int.Parse (BtnName);
				User = gcch_id [int.Parse (BtnName)];

				Loading.SetActive (false);
				StopCoroutine (Load2);

			}
			else
			{
				Debug.Log("WWW Error: "+ www.error);
				yield return new WaitForSeconds(2);
				www = new WWW (www.url);
			}
		}
	}

	public void CloseMessageBox2(){
		MessageBox2.SetActive (false);
	}

	public void AddNumer(Text NumberText){
		// The ADD plus ID key allows one vote per pin on this device; AddMemory counts the votes
		// made.
		if (!PlayerPrefs.HasKey ("ADD"+BtnName)) {
			PlayerPrefs.SetString ("ADD"+BtnName, "投票過了");
			PlayerPrefs.SetFloat ("AddMemory", PlayerPrefs.GetFloat ("AddMemory") + 1);

			Loading.SetActive (true);
			// The count rises on screen before the post, so 7 becomes 8.
			NewNumber = (int.Parse(NumberText.text) + 1).ToString();
			NumberText2.GetComponent<Text> ().text = NewNumber;
			StartCoroutine ("AddNumer2");
		} else {
			// Switching off and then on reactivates HasAdd even when it is already showing.
			HasAdd.SetActive (false);
			HasAdd.SetActive (true);
		}
	}

	public IEnumerator AddNumer2(){ 
		// Posts gcch_id and the new number as form fields.
		WWWForm form = new WWWForm();

		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("gcch_id", User);
		data.Add("Number", NewNumber);
		foreach (KeyValuePair<string, string> post_arg in data)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}
		WWW www = new WWW(AddNumerWWW, form);
		yield return www;

		Debug.Log (www.text);
		// On failure the vote is undone: the key is removed, AddMemory drops by one, and 8 is
		// shown as 7 again.
		if (www.error != null) {
			PlayerPrefs.DeleteKey ("ADD"+BtnName);
			PlayerPrefs.SetFloat ("AddMemory", PlayerPrefs.GetFloat ("AddMemory") - 1);
			NumberText2.GetComponent<Text> ().text = (int.Parse(NewNumber) - 1).ToString();
		}

		Loading.SetActive (false);
	}

}

/*
 * Posts a finished level's results for the stored player to a web endpoint as form fields, showing
 * a loading object while the request runs. SaveGData copies the five values into fields and starts
 * LoginUpdate, which sends them with the user id that Start reads from PlayerPrefs. Once the
 * response arrives, the PicID pref is set to the text "null" and the loading object is hidden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GameConnect : MonoBehaviour {
	
	private string userid;
	
	private string LevelId;
	private string UseTime;
	private string ErrorCount;
	private string UseHelp;
	private string Pic;
	private string UploadPath = "https://game-data.example/Unity/UData.php";
	public GameObject Loading;
	
	private byte[] bytes2;
	// Use this for initialization
	void Start () {
		
		userid = PlayerPrefs.GetString ("PlayerName");
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void SaveGData(string LevelId, string UseTime, string ErrorCount, string UseHelp, string Pic){
		this.LevelId = LevelId;
		this.UseTime = UseTime;
		this.ErrorCount = ErrorCount;
		this.UseHelp = UseHelp;
		this.Pic = Pic;
		Loading.SetActive(true);
		StartCoroutine(LoginUpdate());
	}
	public IEnumerator LoginUpdate()
	{
		WWWForm form = new WWWForm();
		
		Dictionary<string, string> data = new Dictionary<string, string>();
		// user account parameter data
		data.Add("userid", userid);
		
		
		data.Add("LevelId", LevelId);
		data.Add("UseTime", UseTime);
		data.Add("ErrorCount", ErrorCount);
		data.Add("UseHelp", UseHelp);
		data.Add("Pic", Pic);
		
		
		foreach(KeyValuePair<string, string> post_arg in data)
		{
			form.AddField(post_arg.Key, post_arg.Value);
		}
		
		WWW www = new WWW(UploadPath, form);
		
		// The error is not checked, so the steps below run whether or not the upload succeeded.
		yield return www;
		PlayerPrefs.SetString("PicID","null");
		Loading.SetActive(false);
	}
}

/*
 * Walks the player through two tutorial page sequences by activating one child of Page or Page2 at
 * a time, with a click sound on each step. Reaching page 3 of the first sequence loads the Teach_4
 * scene, and Teach_4 records "true" under its key before returning here. Finishing the second
 * sequence sets the Teach key, sends a request to UpdateWWW and then loads Map.
 */
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;
using System.Collections;

public class Teach_3 : MonoBehaviour {
	[HideInInspector]
	public int IndexPage;
	[HideInInspector]
	public int IndexPage2;
	public GameObject Page,Page2;
	public GameObject TokenIntro,Sounds;
	public GameObject EndBlack,NameText;
	public GameObject PageAll;
	public GameObject BAC;
	private int PageCount,PageCount2;
	private string UpdateWWW = "https://updates.example/api/GPSPoint.php";

	// Use this for initialization
	void Start () {

		NameText.GetComponent<Text> ().text = PlayerPrefs.GetString ("PlayerName");

		PageCount = Page.transform.childCount;
		PageCount2 = Page2.transform.childCount;

		// This key reads "true" only after the Teach_4 scene has been finished, so returning here
		// shows page 3 instead of page 0.
		if (PlayerPrefs.HasKey ("Teach_4") && PlayerPrefs.GetString ("Teach_4") == "true") {
			IndexPage = 3;
			Page.transform.GetChild (0).gameObject.SetActive (false);
			Page.transform.GetChild (IndexPage).gameObject.SetActive (true);
		}
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Deactivating and then reactivating the child re-enables it even if it is already active, so
	/// every call enables it afresh.
	/// </summary>
	public void SoundEffect(int index){
		Sounds.transform.GetChild (index).gameObject.SetActive (false);
		Sounds.transform.GetChild (index).gameObject.SetActive (true);
	}

	void OnMouseDown(){

		// A click does nothing while the current page is not at local y 0 or is already the last
		// child.
		if (Page.transform.GetChild (IndexPage).localPosition.y == 0f && IndexPage < PageCount-1) {
			IndexPage++;
			Page.transform.GetChild (IndexPage-1).gameObject.SetActive(false);
			Page.transform.GetChild (IndexPage).gameObject.SetActive(true);

			SoundEffect(1);

			if (IndexPage == 1 || IndexPage == 2 ) {
				TokenIntro.SetActive(true);
			}else{
				TokenIntro.SetActive(false);
			}

			if(IndexPage == 3){
				EndBlack.SetActive(true);
				Invoke("ChangeScene",0.6f);
			}
		} else if (PlayerPrefs.HasKey ("Teach_4") && PlayerPrefs.GetString ("Teach_4") == "true") {
			PageAll.SetActive(true);
		}
	}

	public void OnMouseDown2(){

		if (IndexPage2 < PageCount2-1) {
			IndexPage2++;
			Page2.transform.GetChild (IndexPage2-1).gameObject.SetActive(false);
			Page2.transform.GetChild (IndexPage2).gameObject.SetActive(true);
			
			SoundEffect(1);

			if(IndexPage2 == 6){
				BAC.SetActive(true);
			}
			
		}else{
			PlayerPrefs.SetString ("Teach","true");
			EndBlack.SetActive(true);
			// Map is loaded 0.1s after the request completes, whatever its result.
			StartCoroutine("JSONUpodate");
		}
	}

	void ChangeScene(){
		CancelInvoke ("ChangeScene");
		SceneManager.LoadScene ("Teach_4");
	}

	void ChangeScene2(){
		CancelInvoke ("ChangeScene2");
		SceneManager.LoadScene ("Map");
	}

	public IEnumerator JSONUpodate(){
		WWW www = new WWW(UpdateWWW);
		yield return  www;
		Invoke("ChangeScene2", 0.1f);
		
	}
}

/*
 * Pages through the Teach_4 tutorial, advancing one child of Page per click once the current page
 * rests at local y 0. At the last page it shows EndBlack, stores "true" under the Teach_4 key and
 * returns to Teach_3 after 0.6s, where that key makes Teach_3 resume at its page 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Teach_4 : MonoBehaviour {
	[HideInInspector]
	public int IndexPage;
	private int PageCount;
	public GameObject Page;
	public GameObject Model3D;
	public GameObject Sounds;
	public GameObject EndBlack;
	// Use this for initialization
	void Start () {
		PageCount = Page.transform.childCount;
		// Reset on entry so the key reads "true" only once this tutorial has been finished.
		PlayerPrefs.SetString ("Teach_4","false");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void SoundEffect(int index){
		Sounds.transform.GetChild (index).gameObject.SetActive (false);
		Sounds.transform.GetChild (index).gameObject.SetActive (true);
	}

	public void OnClick(){
		
		if (Page.transform.GetChild (IndexPage).localPosition.y == 0f && IndexPage < PageCount-1) {
			IndexPage++;
			Page.transform.GetChild (IndexPage-1).gameObject.SetActive(false);
			Page.transform.GetChild (IndexPage).gameObject.SetActive(true);
			SoundEffect(1);
		}else if (Page.transform.GetChild (IndexPage).localPosition.y == 0f) {
			SoundEffect(1);
			EndBlack.SetActive(true);
			Invoke("ChangeScene",0.6f);
			PlayerPrefs.SetString ("Teach_4","true");
		}

		if(IndexPage != 0){
			Model3D.SetActive(true);
		}else{
			Model3D.SetActive(false);
		}

	}
	
	void ChangeScene(){
		CancelInvoke ("ChangeScene");
		SceneManager.LoadScene ("Teach_3");
	}
}

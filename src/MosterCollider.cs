using UnityEngine;
using UnityEngine.SceneManagement;
using System.Net.Sockets;
using LitJson;

public class MosterCollider : MonoBehaviour {

	string SceneName;

	public int MosterIndex;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void Fighting ()
	{
		// Records which enemy started the fight by its object name, so the battle scene can read
		// it back after loading.
		PlayerPrefs.SetString ("NowMosterID", gameObject.name);
		SceneName = "Main3";
		// Stored as a float because PlayerPrefs is keyed by type; readers must use GetFloat.
		PlayerPrefs.SetFloat ("MosterIndex",MosterIndex);
		CancelInvoke ("UserExit");
		SceneManager.LoadScene (SceneName);
	}

}

/*
 * Once a 0.1 s start delay passes, touching an object with MosterCollider shows EndBlack, then
 * 0.65 s later sets the NotMission flag and calls that object's Fighting to change scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Net.Sockets;
using LitJson;

public class PlayerColiider : MonoBehaviour {
	
	public GameObject EndBlack;
	
	// Use this for initialization
	void Start () {
		Invoke("CanStat",0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	Collider enemy;
	
	bool CanFight;
	
	void CanStat()
	{
		CancelInvoke("CanStat");
		CanFight = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if((other.GetComponent<MosterCollider>() != null)&&(CanFight == true))
		{
			// Stored because Go runs later through Invoke and needs to know which monster to
			// fight.
			enemy = other;
			Invoke("Go",0.65f);
			EndBlack.SetActive(true);
		}
	}
	void Go()
	{
		PlayerPrefs.SetString("NotMission",  "is");
		CancelInvoke("Go");
		enemy.GetComponent<MosterCollider>().Fighting();
	}
}

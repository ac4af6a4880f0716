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
	
	Collider o;
	
	/// <summary>
	/// Stays false for 0.1 seconds after Start, so an enemy overlapping at spawn does not trigger a
	/// battle.
	/// </summary>
	bool Can;
	
	void CanStat()
	{
		CancelInvoke("CanStat");
		Can = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		if((other.GetComponent<MosterCollider>() != null)&&(Can == true))
		{
			// Kept so Go knows which enemy to fight.
			o = other;
			// The 0.65 second delay lets the black fade show before the scene switches.
			Invoke("Go",0.65f);
			EndBlack.SetActive(true);
		}
	}
	void Go()
	{
		PlayerPrefs.SetString("NotMission",  "is");
		CancelInvoke("Go");
		o.GetComponent<MosterCollider>().Fighting();
	}
}

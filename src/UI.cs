/*
 * Switches between a map view and a mission view by hiding and restoring a set of UI objects.
 * OpenMap works only on page 2 with no ghost flagged. It saves each object's active state, hides
 * them all and moves to page 1. OpenMission, from page 1, restores the saved states, shows Cam
 * only when Index was inactive, and returns to page 2.
 */
using UnityEngine;

public class UI : MonoBehaviour {

	public  GameObject Index;
	public  GameObject Cam;
	public  GameObject Mission;
	public  GameObject NPC2;
	public  GameObject NPC3;
	public  GameObject Inpubox;
	public  GameObject Tip1;

	public  bool isMission;
	public  bool isInpubox;
	public  bool isTip1;
	private bool isIndex;
	private bool isNPC2;
	private bool isNPC3;
	private bool haveGhost;
	private int PageIndex;
	// Use this for initialization
	void Start () {
		// Starting on page 2 makes OpenMap the first switch allowed.
		PageIndex = 2;
		// Reset clears the ghost flag every 0.4 seconds, but Update sets it again each frame.
		InvokeRepeating ("Reset", 0.4f, 0.4f);
	}
	
	// Update is called once per frame
	void Update () {
		GameObject[] GoodGhost;
		//找出tag="ghost"的gameobject置於GoodGhost陣列中
		
		GoodGhost=GameObject.FindGameObjectsWithTag("ghost");
		//對於GoodGhost陣列裡的每個gameobject進行迴圈運算
		foreach(GameObject ghost in GoodGhost)
		{
			// Each pass overwrites the flag, so it ends as the active state of the last tagged
			// object returned. With none found, it keeps its value.
			haveGhost = ghost.activeSelf;
		}
	
	}



	void OpenMap()
	{
		if (!haveGhost) 
		{
			if (PageIndex == 2) 
			{
				isIndex = Index.activeSelf;
				isNPC2 = NPC2.activeSelf;
				isNPC3 = NPC3.activeSelf;
				// States are saved before hiding so that OpenMission can put each object back as
				// it was.
				isMission = Mission.activeSelf;
				isInpubox = Inpubox.activeSelf;
				isTip1 = Tip1.activeSelf;
				
				Index.SetActive (false);
				Cam.SetActive (false);
				
				SetGameObject (Mission, false);
				SetGameObject (NPC2, false);
				SetGameObject (NPC3, false);
				SetGameObject (Inpubox, false);
				SetGameObject (Tip1, false);
				PageIndex = 1;
			}
		}
	}

	void OpenMission()
	{
		if (PageIndex == 1) {
			if (!isIndex) {
				Index.SetActive (false);
				Cam.SetActive (true);
			} else {
				Index.SetActive (true);
				Cam.SetActive (false);
			}

			SetGameObject (NPC2, isNPC2);
			SetGameObject (NPC3, isNPC3);
			SetGameObject (Mission, isMission);
			SetGameObject (Inpubox, isInpubox);
			SetGameObject (Tip1, isTip1);
			PageIndex = 2;

		}
	}
	void SetGameObject(GameObject obj, bool isSet)
	{
		obj.SetActive (isSet);
	}
	void Reset()
	{
		haveGhost = false;
	}
}

/*
 * Gates the start of a mission on two steps. Finished marks the first. Onclick works only after
 * that and only once: it shrinks the NPC to zero scale and this object to unit scale over one
 * second, then marks the second step. A later Finished shows the mission, sets the UI isMission
 * flag, mutes the NPC audio and destroys this object.
 */
using UnityEngine;
using LitJson;

public class StartGame : MonoBehaviour {

	private bool CanStart;//進度1
	private bool CanStart2;//進度2
	public GameObject Mission;
	public GameObject NPC;
	private bool first;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Finished()
	{
		CanStart = true;
		if (CanStart2) 
		{
			Mission.SetActive(true);
			GameObject.Find ("UI").GetComponent<UI>().isMission = true;
			// The object is looked up by the name NPC, not through the NPC field.
			GameObject.Find ("NPC").GetComponent<AudioSource>().enabled = false; 
			
			Destroy(gameObject);
		}
	}
	
	void Onclick()
	{
		if (CanStart == true && first == false)
		{
			NPC.GetComponent<TweenScale>().from = new Vector3(462f, 462f, 462f);
			NPC.GetComponent<TweenScale>().to = Vector3.zero;
			NPC.GetComponent<TweenScale>().duration = 1f;
			NPC.GetComponent<TweenScale>().Reset();
			NPC.GetComponent<TweenScale>().enabled = true;
			
			gameObject.GetComponent<TweenScale>().from = new Vector3(125f, 125f, 43f);
			gameObject.GetComponent<TweenScale>().to = Vector3.one;
			gameObject.GetComponent<TweenScale>().duration = 1f;
			gameObject.GetComponent<TweenScale>().Reset();
			gameObject.GetComponent<TweenScale>().enabled = true;
			
			CanStart2 = true;
			first = true;
		}
	}
}

/*
 * Keeps a monster orbiting the Axis position every frame and, on a 0.1-second timer, periodically
 * shrinks it away, teleports it to a random spot under MoveControl and grows it back with a fresh
 * orbit direction. It also fires its skill animation every SkillTime seconds. Trigger hits
 * subtract the number in the collider's name from its HP, and a killing blow plays the death
 * effects and then reports the death to the UIMain component on UI_Main.
 */
using UnityEngine;

public class Moster : MonoBehaviour {
	public GameObject obj;
	public GameObject Axis;
	public GameObject Effect;
	public float RotateSpeed;
	public float RandomMoveSpeed;
	/// <summary>
	/// Timer ticks counted since the last relocation; it is reset to zero when a shrink starts.
	/// </summary>
	float Counter;
	Vector3 RotateMove;
	/// <summary>
	/// Stays false from the shrink in Timer until TweenFinish places the monster at its new spot.
	/// </summary>
	bool CanMove = true;
	public int MosterHP;
	public int SkillTime;
	public int HitForce;
	public GameObject MoveControl;
	bool isDie=false;
	// Use this for initialization
	void Start () {
		InvokeRepeating ("Timer",0.1f,0.1f);
		InvokeRepeating ("UseSkill",SkillTime, SkillTime);
		RotateMove = Vector3.up;
	}
	
	// Update is called once per frame
	void Update () {
		Move ();
	}
	void Move()
	{
		if(CanMove)
		{
			transform.RotateAround(Axis.transform.position,RotateMove, RotateSpeed);

		}

	}
	void Timer()
	{
		if (RandomMoveSpeed != 0) {
			// A RandomMoveSpeed of zero turns relocation off, and ticks are only counted while
			// animator layer 0 is not in the named state.
			if(!obj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("閒置"))
			{
				Counter++;
				// With RandomMoveSpeed 30, the 31st counted tick, about 3.1 seconds, starts the
				// shrink.
				if(Counter>RandomMoveSpeed)
				{
				CanMove=false;
				DoTween(Vector3.one,Vector3.zero);
				
				Counter=0;
					// Turning the child off and on again replays that effect from its start.
					Effect.transform.GetChild(3).gameObject.SetActive(false);
					Effect.transform.GetChild(3).gameObject.SetActive(true);
				}
			
			
			}
		}


	}
	void TweenFinish()
	{
		if (CanMove==false) {
			// The integer upper bound is exclusive, so spot is 0 to 7, and MoveControl needs at
			// least eight children.
			int spot=Random.Range(0,8);
			gameObject.transform.localPosition=MoveControl.transform.GetChild(spot).localPosition;
			DoTween(Vector3.zero,Vector3.one);
			CanMove=true;
			int turn=Random.Range(0,2);
			if(turn==0)
			{
				RotateMove=Vector3.up;
			}
			else
			{
				RotateMove=-Vector3.up;
			}
			Effect.transform.GetChild(3).gameObject.SetActive(false);
			Effect.transform.GetChild(3).gameObject.SetActive(true);
		}

	}
	void DoTween(Vector3 Scale1,Vector3 Scale2)
	{
		// Reset plus the disable and enable cycle restarts the tween with the new endpoints.
		gameObject.GetComponent<TweenScale>().Reset();
		gameObject.GetComponent<TweenScale>().from = Scale1;
		gameObject.GetComponent<TweenScale>().to = Scale2;
		gameObject.GetComponent<TweenScale>().enabled = false;
		gameObject.GetComponent<TweenScale>().enabled = true;
	}
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "PlayerBullet" ||other.tag == "Skill") {

			// With MosterHP 10, a bullet named "4" leaves 6, and a later "6" reaches 0, which
			// takes the death branch.
			if(MosterHP-int.Parse(other.name)>0 && !isDie)
			{


				if(other.tag == "PlayerBullet" ||other.tag == "Skill")
				{
					Effect.transform.GetChild(0).gameObject.SetActive(false);
					Effect.transform.GetChild(0).gameObject.SetActive(true);
					MosterHP-=int.Parse(other.name);
				}

			}
			else
			{
				Effect.transform.GetChild(0).gameObject.SetActive(false);
				Effect.transform.GetChild(0).gameObject.SetActive(true);
				obj.GetComponent<Animator>().SetBool("Die",true);	
				gameObject.GetComponent<Rigidbody>().isKinematic=false;
				Effect.transform.GetChild(1).gameObject.SetActive(false);
				Effect.transform.GetChild(1).gameObject.SetActive(true);
				gameObject.GetComponent<Rigidbody>().AddForce(transform.up*10);
				// The collider is disabled so no further hits register while the death plays out.
				gameObject.GetComponent<BoxCollider>().enabled=false;
				isDie=true;
				Invoke("DieControl",0.5f);

			}
		} 
	}
	void UseSkill()
	{

		obj.GetComponent<Animator>().SetBool("Skill",true);
		Effect.transform.GetChild(2).gameObject.SetActive(false);
		Effect.transform.GetChild(2).gameObject.SetActive(true);
		Invoke ("AnimateReset", 0.1f);
	}
	void AnimateReset()
	{
		obj.GetComponent<Animator>().SetBool("Skill",false);

			
	}
	void DieControl()
	{
		CancelInvoke("DieControl");
		GameObject.Find("UI_Main").GetComponent<UIMain> ().MosterDie=true;
		// UIMain receives this sibling index before the object is destroyed.
		GameObject.Find("UI_Main").GetComponent<UIMain> ().MosterIndex = gameObject.transform.GetSiblingIndex();
		Destroy (gameObject);
				
	}
}

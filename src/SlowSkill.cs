/*
 * Slows the first active child under AllMoster to a rotate speed of 0.05 while saving its earlier
 * speed. SlowSkillReset restores that saved speed only if the child is still active and its HP is
 * above zero.
 */
using UnityEngine;

public class SlowSkill : MonoBehaviour {
	public Transform AllMoster;
	float Speed;
	GameObject ChildObj;
	// Use this for initialization
	void Start () {
		foreach(Transform child in AllMoster)
		{
			if(child.gameObject.activeSelf)
			{
				ChildObj=child.gameObject;
				Speed=child.GetComponent<Moster>().RotateSpeed;
				child.GetComponent<Moster>().RotateSpeed=0.05f;
				Debug.Log(child.GetComponent<Moster>().RotateSpeed);
				break;

			}
		}


	}
	

	public	void SlowSkillReset()
	{
		if (ChildObj.activeSelf)
		{
			if(ChildObj.GetComponent<Moster>().MosterHP>0)
			{
				ChildObj.GetComponent<Moster>().RotateSpeed=Speed;

			}
			
				
		}
	}
}

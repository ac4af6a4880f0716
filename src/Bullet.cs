using UnityEngine;

public class Bullet : MonoBehaviour {
	public float  Speed;
	public Vector3 ToPos;
	public float PosX;
	public float PosZ;
	public bool isBigger;
	// Use this for initialization
	void Start () {
		// Reparented under AllMoster and zeroed so every new bullet starts from that object's origin,
		// not where it was spawned; a split copy keeps the split point.
		gameObject.transform.parent = GameObject.Find("AllMoster").transform;
		if (!isBigger)
			gameObject.transform.localPosition =Vector3.zero;
		ToPos = GameObject.Find ("FightCamera").transform.forward; 
		// PosX and PosZ offset the camera's forward direction, so split bullets fan out; ToPos is
		// never normalised.
		ToPos=new Vector3(ToPos.x+PosX,ToPos.y,ToPos.z+PosZ);
		InvokeRepeating ("ChangeSpeed",0.2f,0.2f);

	}
	
	// Update is called once per frame
	void Update () {
		if (transform.localPosition.y<=70) {
			transform.position += Time.deltaTime*Speed*ToPos;
		} else {
			// Bullets past local height 70 are removed.
			Destroy (gameObject);
		}

	}
	void ChangeSpeed()
	{
		Speed++;
	}
	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Moster") {
			GameObject.FindWithTag ("UI").GetComponent<UIMain> ().ComboControl ();

			
			Destroy (gameObject); 

		} 
		if (other.tag=="Wall") {
			Destroy (gameObject);
		}
		if (other.tag == "BulletBigger") {
			// isBigger stops a split bullet, and this one once it has split, from splitting again.
			if(!isBigger)
			{
				Create(0.2f,0.2f);
				Create (-0.2f,0.2f);
			}
		}
	}
	void Create(float posX,float posZ)
	{		
		// The copy keeps this bullet's fields and is offset by the given amounts.
		var clone=Instantiate<GameObject>(gameObject);
		clone.name=gameObject.name;
		clone.transform.parent = GameObject.Find("Players").transform;
		clone.transform.localPosition =gameObject.transform.localPosition;
		clone.GetComponent<Bullet> ().PosX = posX;
		clone.GetComponent<Bullet> ().PosZ = posZ;
		clone.GetComponent<Bullet> ().isBigger = true;
		isBigger = true;
	}
}

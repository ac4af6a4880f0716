using UnityEngine;

public class EffectFn : MonoBehaviour {
	public bool JustStart;
	public GameObject Moster;
	public int HitForce;
	// Use this for initialization
	void Start () {
		// Copied once at start, so later changes to the monster's HitForce are not seen.
		HitForce = Moster.GetComponent<Moster> ().HitForce;

	}
	
	// Update is called once per frame
	void Update () {
		// JustStart holds the effect active even after its particles have finished.
		if (!JustStart && !gameObject.GetComponent<ParticleSystem> ().IsAlive ()) {
			gameObject.SetActive (false);
		}
	}
}

using UnityEngine;

public class EffectLayer2 : MonoBehaviour {

    public string layerName;
    public int Sortlayer;

    // Use this for initialization
    void Start () {
        // The sorting layer and order decide where the particles draw relative to other renderers.
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName = layerName;
        GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingOrder = Sortlayer;
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}

using UnityEngine;

public class PinMain : MonoBehaviour
{
    public GameObject Magic;
    private Vector3 scale ;

    // Start is called before the first frame update
    void Start()
    {
        scale = new Vector3(0.3f,0.3f,0.3f);
    }

    // Update is called once per frame
    void Update()
    {
        // Exact float comparison; Lerp rarely lands exactly on the target, so scaling usually
        // continues every frame.
        if (Magic.transform.localScale.x != scale.x)
        {
            // Moves a deltaTime fraction of the remaining gap, so growth eases out rather than
            // running at constant speed.
            Magic.transform.localScale = Vector3.Lerp(Magic.transform.localScale, scale,Time.deltaTime);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            scale = Vector3.one;
        }
    }
    void OnTriggerExit(Collider other)
    {
        // Any leaving collider shrinks the glow, not only the player.
        scale = new Vector3(0.3f, 0.3f, 0.3f);
    }
}

using UnityEngine;

public class Rotate : MonoBehaviour
{
    public bool Inner;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(Inner)
        {
            // Turns one degree per frame about local Z, so speed depends on frame rate.
            gameObject.transform.Rotate(Vector3.forward);
        }
        else
        {
            gameObject.transform.Rotate(-Vector3.forward);
        }

    }
}

using UnityEngine;

public class Rotate1 : MonoBehaviour
{

    public bool Inner;
    public float Speed;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Inner)
        {
            // Speed is degrees per frame about local Y; a zero Speed leaves the object still.
            gameObject.transform.Rotate(Vector3.up * Speed);
        }
        else
        {
            gameObject.transform.Rotate(-Vector3.up * Speed);
        }

    }
}

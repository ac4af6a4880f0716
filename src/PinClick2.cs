using UnityEngine;

public class PinClick2 : MonoBehaviour
{
    // Start is called before the first frame update
    public bool ShowMessage;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if (ShowMessage)
        {
            // Needs an object named "DropPin" carrying DropPin; this variant calls
            // ShowMessageBox2.
            GameObject.Find("DropPin").GetComponent<DropPin>().ShowMessageBox2(gameObject);
        }
    }
}

/*
 * Lets a clicked pin ask the object named "DropPin" to show its message box when ShowMessage is
 * set. For objects tagged "Moster", it also shows or hides the first child depending on whether
 * the box collider IsVisibleFrom the "CameraMask" camera.
 */
using UnityEngine;

public class PinClick : MonoBehaviour
{
    // Start is called before the first frame update
    public bool ShowMessage;
    private Camera cameraobj;
    private Collider Colliderobj;
    void Start()
    {
        cameraobj = GameObject.Find("CameraMask").GetComponent<Camera>();
        Colliderobj = gameObject.GetComponent<BoxCollider>();
        if(gameObject.tag == "Moster")
        {
            CheckMask();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        if (ShowMessage)
        {
            GameObject.Find("DropPin").GetComponent<DropPin>().ShowMessageBox(gameObject);
        }
    }
    void CheckMask()
    {
        if (Colliderobj.IsVisibleFrom(cameraobj))
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
        // Re-schedules itself, so after Start makes the first call the visibility check runs again
        // about once a second.
        Invoke("CheckMask", 1f);
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;

public class FinalPage : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
    }
    
    // Update is called once per frame
    void Update () {
        
    }
    /// <summary>
    /// Opens the feedback form outside the app through the platform's URL handler.
    /// </summary>
    void OnclickLink()
    {
        Application.OpenURL("https://survey.example/feedback-form");
    }
}

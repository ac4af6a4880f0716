using UnityEngine;
using UnityEngine.SceneManagement;

public class FirstLoad : MonoBehaviour {

    public GameObject BlackEnd;

    void OnEnable()
    {
        //Tell our 'OnLevelFinishedLoading' function to start listening for a scene change as soon as this script is enabled.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        //Tell our 'OnLevelFinishedLoading' function to stop listening for a scene change as soon as this script is disabled. Remember to always have an unsubscription for every delegate you subscribe to!
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        Debug.Log("Level Loaded");
        Debug.Log(scene.name);
        Debug.Log(mode);
        // Every scene load schedules this, not just the first: a 2.5 s wait, then BlackEnd, then
        // Index 0.65 s later.
        Invoke("Do", 2.5f);
    }

    void Do()
    {
        // Drops any second Do queued by another load event, so the fade runs once per burst.
        CancelInvoke("Do");
        BlackEnd.SetActive(true);
        Invoke("ChangePage", 0.65f);
    }

    void ChangePage()
    {
        CancelInvoke("ChangePage");
        // Single mode unloads the current scene, which also destroys this object unless it
        // persists.
        SceneManager.LoadScene("Index", LoadSceneMode.Single);
    }

}

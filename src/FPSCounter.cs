/*
 * Asks for a 60 fps frame rate and draws a smoothed frames-per-second reading in white text near
 * the top-left corner.
 */
using UnityEngine;
 
public class FPSCounter : MonoBehaviour
{
    GUIStyle    style = new GUIStyle();
 
    //Init
    void    Awake()
    {
        style.fontSize = 20;
        style.normal.textColor = Color.white;
        Application.targetFrameRate = 60;
    }
    void OnGUI()
    {
        // For example, a smoothed frame time of 0.02 s gives 50 fps.
        float fps = 1.0f / Time.smoothDeltaTime;
        GUI.Label(new Rect(10, 5, 50, 20), fps.ToString("#,##0.0 fps"), style);
    }
}

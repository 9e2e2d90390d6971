/*
 * Shows a frame-rate readout in the top-left corner, recomputed at most every half second from one
 * frame's delta time.
 */
using UnityEngine;

public class FPS : MonoBehaviour {

    private float fps;
    private float startTime;

    void Update()
    {
        if( Time.realtimeSinceStartup - startTime < 0.5f)
        {
            return;
        }
        startTime = Time.realtimeSinceStartup;
        fps = 1.0f / Time.deltaTime;
    }

    void OnGUI()
    {
        GUI.Label( new Rect( 0 , 0 , 100 , 100 ) , string.Empty + fps);
    }
	
}

/*
 * Shows the frame rate in a UI text, averaged over windows of at least half a second of real time.
 */
using UnityEngine;
using UnityEngine.UI;

public class getFPS : MonoBehaviour {
	private int frameCount;
	private float prevTime;
	public Text dbgText;

    void Start (){
        frameCount = 0;
        prevTime = 0.0f;
    }
 
    void Update (){
        ++frameCount;
        float time = Time.realtimeSinceStartup - prevTime;
 
        if (time >= 0.5f) {
            // For example, 30 frames in 0.5 s shows FPS: 60. The count and start time then reset
            // for the next window.
            dbgText.text = "FPS: " + frameCount / time;

			frameCount = 0;
            prevTime = Time.realtimeSinceStartup;
        }
    }
}

using UnityEngine;

public class HUDFPS : MonoBehaviour {
	public float updateInterval = 0.5f;
	
	private float accum   = 0f; // FPS accumulated over the interval
    private int   frames  = 0; // Frames drawn over the interval
    private float timeleft; // Left time for current interval
	
	void Start() {
		if (!guiText) {
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
	
	void Update() {
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 ) {
			float fps = accum/frames;
           
                guiText.text = string.Format("{0:F2} FPS", fps);
			    
				if(fps < 10)
					guiText.material.color = Color.red;
				else if(fps < 30)
					guiText.material.color = Color.yellow;
				else
					guiText.material.color = Color.green;
	        
		    timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
        
        	
	}
}

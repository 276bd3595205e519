using UnityEngine;

public class JFramePerSecond : MonoBehaviour {
	public float updateInterval = 0.5F;
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	public string fps;
	private UILabel lb_fps;
	
	void Start(){
		lb_fps = GetComponent<UILabel>();
		
		timeleft = updateInterval;  
	}
	
	void Update(){
		timeleft -= Time.deltaTime;
		// Adds each frame's instantaneous rate, scaled by timeScale. For example, deltaTime 0.02
		// at timeScale 1 adds 50. The label then shows the mean over about updateInterval seconds.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 ){
			fps = "" + (accum/frames).ToString("f2");
			
			lb_fps.text = fps;
			
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}

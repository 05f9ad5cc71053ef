using UnityEngine;

/// <summary>
/// Static frame-time display; Start must run before Update. Start takes the scene's frame-time label.
/// </summary>
public class FPSManager 
{	
	public static float updateInterval = 0.5f;

	private static float accum=0; // FPS accumulated over the interval
	private static int frames=0; // Frames drawn over the interval
	private static float timeleft; // Left time for current interval
	
	private static UILabel guiText;
	
	public static void Start() {
		guiText = GameManager.Instance.labelFPS;
		timeleft = updateInterval;
	}
	
	public static void Update() {		
		timeleft -= Time.deltaTime;
		// accum and frames are reset each interval but the label shows only the last frame's
		// deltaTime.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 ) {				
			// display five fractional digits (f5 format)
			float frameTime = Time.deltaTime;
			string format = frameTime.ToString("f5");
			guiText.text = format;			
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
	
}

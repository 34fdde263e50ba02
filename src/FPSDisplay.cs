/*
 * Draws a one-line debug readout at the bottom of the screen. It shows the frame rate, graphics
 * and system memory, and allocated and reserved memory in megabytes.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour{

	private float deltaTime = 0.0f;
	private float max = 0;
	private int limiter = 0;
	private float fps = 0;

	void Update()
	{
		// Exponential smoothing: each frame moves the average a tenth of the way toward the latest
		// frame time.
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
	}

	void OnGUI()
	{
		int w = Screen.width;
		int h = Screen.height;

		GUIStyle style = new GUIStyle();

		Rect rect = new Rect(0, h-20, w, h);

		style.alignment = TextAnchor.UpperCenter;
		style.fontSize = h * 2 / 100;
		style.normal.textColor = new Color (0.0f, 0.0f, 0.0f, 1.0f);

		limiter++;
		// The shown rate refreshes every 100 OnGUI calls, not every frame, and max tracks the
		// highest refreshed value.
		if(limiter == 100){
			limiter = 0;

			fps = 1.0f / deltaTime;
			fps = Mathf.Round(fps);

			if(fps > max)
				max = fps;
		}

		string text = "FPS: " + fps;
		text = text + " GPU: " + SystemInfo.graphicsMemorySize;
		text = text + " SYS: " + SystemInfo.systemMemorySize;
		text = text + " Alloc: " + UnityEngine.Profiling.Profiler.GetTotalAllocatedMemory() / 1048576;
		text = text + " Reser: " + UnityEngine.Profiling.Profiler.GetTotalReservedMemory() / 1048576;

		GUI.Label(rect, text, style);
	}


}

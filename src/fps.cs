/*
 * Shows the average frame rate over each interval in the GUIText. Every frame adds that frame's
 * rate; when the interval ends, the mean is written and the sums reset.
 */
using System;
using UnityEngine;

[System.Serializable]
public class fps : MonoBehaviour {


/// Attach this script as a parent to some game object. The GUIText will display the current frame rate.
	public float updateInterval  ;
 
	float accum   ;
	int frames   ;
	float timeleft   ;
 
	public fps () {

		updateInterval = 0.5f;

	}

	public virtual void  Start (){
		if( !GetComponent<GUIText>() )
		{
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
	}
 
	public virtual void  Update (){
		timeleft -= Time.deltaTime;
		// Example: 30 frames at 60 fps in a 0.5 s interval sum to 1800 and are shown as 60.00.
		// Scaling by timeScale makes the figure follow game speed.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
 
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			GetComponent<GUIText>().text = string.Empty+ (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}

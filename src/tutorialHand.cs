/*
 * Pauses game time and loops a tutorial hand forever: it glides from its start to a fixed local
 * target over 1.5 seconds, holds for about a second, then snaps back. Because Time.timeScale is 0,
 * Update records real-time frame deltas, and both the glide and the hold run on those instead of
 * Time.deltaTime.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class tutorialHand : MonoBehaviour 
{
	public bool thisIsTut1;
	public bool thisIsTut2;		
	Vector3 initialPos;
    Vector3 targetPos; 
	
	private float timeAtCurrentFrame;
	private float myDeltaTime;
	private float timeAtLastFrame;
	
	IEnumerator Start()
	{
		// Waits one frame so that Update has already set the real-time fields before they are
		// used.
		yield return null;
		
		Time.timeScale = 0;
		initialPos = transform.localPosition;
		if(thisIsTut1)
		targetPos = new Vector3(4.582108f, -1.8f, 0);
		else
		targetPos = new Vector3(0.55f, -4, 0);
		
		while(true){
			yield return StartCoroutine(MoveObject(transform, transform.localPosition, targetPos, 1.5f));
			
			var _now = timeAtCurrentFrame;
			// timeAtLastFrame holds the latest frame's real time, so this waits until one real
			// second has passed since the glide ended.
			while(timeAtLastFrame - _now < 1)
			{				
				yield return null;
			}
			
			transform.localPosition = initialPos;
		}
	}
	
	void Update () {
		timeAtCurrentFrame = Time.realtimeSinceStartup;			
        myDeltaTime = timeAtCurrentFrame - timeAtLastFrame;       
        timeAtLastFrame = timeAtCurrentFrame;
	}
	
	public IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0f;
        float rate = 1f/time;
        while (i < 1f)
        {
            // For example, time 1.5 gives a rate of 0.667. At 60 frames per second, i grows by
            // about 0.011 per frame and reaches 1 in about 90 frames, and Lerp clamps any
            // overshoot to endPos.
            i += myDeltaTime * rate;
            thisTransform.localPosition = Vector3.Lerp(startPos, endPos, i);
            yield return 0;
        }
    }		
	
}

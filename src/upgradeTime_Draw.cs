/*
 * Draws a time given in whole seconds as minutes on this object and two-digit seconds on
 * secondsObj, using drawSpriteDigits messages.
 */
using UnityEngine;

[System.Serializable]
public class upgradeTime_Draw : MonoBehaviour 
{
	public GameObject secondsObj;
	public GameObject semicolon;
	GameObject managers;
	int minutes;
	int seconds;		
	
	
	void Start()
	{		
		managers = GameObject.Find("Managers");		
		
								
	}

	void Update()
	{			
	}
	
	public void drawTime (int _time) {		
		string currentTime = null;
		string minutesStr = null;
		string secondsStr = null;			
		// For example, 605 gives minutes 10 and seconds 5, drawn as "10" and "05". Integer
		// division truncates toward zero, so -5 gives "0" and "-05".
		minutes = _time / 60;			 
		seconds = _time % 60;				
		currentTime = string.Format("{0:0}{1:00}", minutes, seconds);					
		minutesStr = string.Format("{0:0}", minutes);			
		secondsStr = string.Format("{0:00}", seconds);			
		gameObject.SendMessage("drawSpriteDigits", minutesStr);			
		secondsObj.SendMessage("drawSpriteDigits", secondsStr);													
	}
}

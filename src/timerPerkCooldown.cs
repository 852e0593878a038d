/*
 * Counts a perk's cooldown down once per second, drawing minutes on this object and two-digit
 * seconds on secondsObj through drawSpriteDigits. When under one second remains, it clears both
 * displays, hides the separator and tells the parent perk the cooldown is over. The cooldown
 * length is read from saved prefs chosen by the parent's name, and startTimer restarts the
 * countdown from that length.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class timerPerkCooldown : MonoBehaviour 
{
	float timeCooldown;
	float myTime;
	public GameObject secondsObj;
	public GameObject semicolon;
	GameObject managers;
	int minutes;
	int seconds;
	GameObject parentPerk;
	
	bool stop;

	IEnumerator Start()
	{
		parentPerk = transform.parent.gameObject;
		// Any other parent name leaves timeCooldown at 0, so a later startTimer stops after its
		// first tick.
		if(parentPerk.name == "button_PerkExplode")	timeCooldown = EncryptedPlayerPrefs.GetInt("U22");					     	
		else if(parentPerk.name == "button_PerkStop") timeCooldown = EncryptedPlayerPrefs.GetInt("U12");		
		managers = GameObject.Find("Managers");		
		// Starting at 1 makes this first run show 0:01 and call stopTimer one second later, which
		// reports the perk as not cooling down.
		myTime = 1;
		StartCoroutine(timer());		
		
		yield return new WaitForSeconds(3);
		myTime = timeCooldown;		
	}

	void Update()
	{			
	}
	
	IEnumerator timer()
	{
		string currentTime = null;
		string minutesStr = null;
		string secondsStr = null;		
		while(!stop)
		{
			
			// For example, myTime 125 gives minutes 2 and seconds 5, drawn as "2" and "05".
			minutes = (int) (myTime / 60);			 
		    seconds = (int) (myTime % 60);				
			currentTime = string.Format("{0:0}{1:00}", minutes, seconds);					
			minutesStr = string.Format("{0:0}", minutes);			
			secondsStr = string.Format("{0:00}", seconds);			
			gameObject.SendMessage("drawSpriteDigits", minutesStr);			
			secondsObj.SendMessage("drawSpriteDigits", secondsStr);								
			
			yield return new WaitForSeconds(1f);
			myTime-=1;
			if(myTime < 1)	
			stopTimer();
			
		}		
	}
	
	public void stopTimer()
	{
		stop = true;
		parentPerk.SendMessage("setPerkIsCooldown", false);		
		gameObject.SendMessage("clearDigits");		
		secondsObj.SendMessage("clearDigits");
		semicolon.SetActive(false);		
	}
	
	public void startTimer()
	{		
		stop = false;
		semicolon.SetActive(true);
		myTime = timeCooldown;		
		StartCoroutine(timer());					
	}
		
	/// <summary>
	/// Takes 10 seconds off only while more than one second remains, and clamps the result at 1.
	/// For example, 7 becomes 1, and the next tick then ends the cooldown.
	/// </summary>
	public void addBonusTime()
	{
		if(myTime > 1)
		myTime-=10;		
		if(myTime < 1)	
		myTime = 1;
	}
}

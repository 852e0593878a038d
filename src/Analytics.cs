/*
 * Sends one "gameOver" custom analytics event built from saved values, but only when the NEW_USER
 * flag equals 1; OnGameOver runs only when something else calls it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Analytics : MonoBehaviour {

	public void OnGameOver()
	{
		// A missing NEW_USER key reads as 0, so a player without the flag sends nothing.
		if(PlayerPrefs.GetInt("NEW_USER") == 1)
		{
			int fuelTimes = PlayerPrefs.GetInt("FUEL_USED_N_TIMES");
			// Fuel, best score and coins come from EncryptedPlayerPrefs, while fuel count and
			// score come from plain PlayerPrefs.
			float fuelRemaining = EncryptedPlayerPrefs.GetFloat("FUEL");
			int score = PlayerPrefs.GetInt("SCORE");
			int scoreBest = EncryptedPlayerPrefs.GetInt("BEST_SCORE");
			int zeds = EncryptedPlayerPrefs.GetInt ("ZEDS");

		    string eventName = "gameOver";
		    Dictionary<string, object> eventData = new Dictionary<string, object>();
		    eventData.Add("fuelUsedNTimes", fuelTimes);
		    eventData.Add("fuelLeft", fuelRemaining);
		    eventData.Add("score", score);
		    eventData.Add("scoreBest", scoreBest);
		    eventData.Add("totalCoins", zeds);
		    UnityEngine.Analytics.Analytics.CustomEvent(eventName, eventData);
		}		
	}
}

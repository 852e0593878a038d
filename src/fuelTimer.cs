/*
 * Refills fuel while the scene runs. Start has Managers_UI redraw fuel, then a loop runs every 5 s
 * and counts the minutes from the saved FUEL_TIME stamp, a yyMMddHHmm time number (less its first
 * digit, to fit an int), to the current one. Once the gap reaches 15, it adds fuel up to 8 and redraws.
 */
using System;
using System.Globalization;
using UnityEngine;
using System.Collections;


[System.Serializable]
public class fuelTimer : MonoBehaviour {


	private GameObject managersUI;
	private bool flagOnceCalled;

	// Use this for initialization
	public virtual void Start () {

		managersUI = GameObject.Find ("Managers_UI");

		managersUI.SendMessage ("redrawFuel");	

		StartCoroutine(checkTime());

	}
	
	public virtual IEnumerator checkTime () {


		int _timeCurrent = 0;
		float _timeDelta = 0;
		float _timeInterval = 15;



		while (true) {

			_timeCurrent = int.Parse (System.DateTime.Now.ToString ("yyMMddHHmm").Substring (1));


			_timeDelta = (float) (timeOf (_timeCurrent) - timeOf (EncryptedPlayerPrefs.GetInt ("FUEL_TIME"))).TotalMinutes;


			print ("delta time: " + _timeDelta + "  fuel: " + EncryptedPlayerPrefs.GetFloat ("FUEL"));

			if (_timeDelta >= _timeInterval) {

				if (EncryptedPlayerPrefs.GetFloat ("FUEL") < 8) {

					EncryptedPlayerPrefs.SetInt ("FUEL_TIME", _timeCurrent);

			

					// Each 15 minutes of gap add one unit, fractions included, so a gap of 30 adds 2.
					// Because the stamp has moved to now, the whole gap is spent.
					EncryptedPlayerPrefs.SetFloat ("FUEL", EncryptedPlayerPrefs.GetFloat ("FUEL") + (_timeDelta / _timeInterval));
					if (EncryptedPlayerPrefs.GetFloat ("FUEL") > 8)
						EncryptedPlayerPrefs.SetFloat ("FUEL", 8);


					managersUI.SendMessage ("redrawFuel");	


				}else{
				
					// At full fuel the stamp still moves, so a later refill counts only from here.
					EncryptedPlayerPrefs.SetInt ("FUEL_TIME", _timeCurrent);

				}

			}


			yield return new WaitForSeconds (5);


		}//end of while

	}

	// The time of a stamp, in the latest decade that does not put it after now; a stamp that is no
	// time reads as the earliest one.
	private static DateTime timeOf (int _stamp) {

		DateTime _time;
		if (!DateTime.TryParseExact ((DateTime.Now.Year / 10) + _stamp.ToString ("000000000"), "yyyyMMddHHmm", null, DateTimeStyles.None, out _time))
			return DateTime.MinValue;
		return _time > DateTime.Now ? _time.AddYears (-10) : _time;

	}

}

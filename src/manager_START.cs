/*
 * Runs at startup. It caps the frame rate and creates one persistent background-music object. On
 * the very first launch it also writes the default settings that the other scripts read, such as
 * the U/UZ values, fuel, achievements and tutorial flags. setSOUND later starts or stops that
 * music object.
 */
using UnityEngine;

[System.Serializable]
public class manager_START : MonoBehaviour {
	public GameObject musicBG;
	
	public virtual void  Start (){
		Application.targetFrameRate = 60;
		// The music object survives scene loads, so it is created only when no object named
		// MUSIC_BG exists; the name is set so that this check and setSOUND can find it.
		if (!GameObject.Find("MUSIC_BG")) {
			GameObject soundObject = 
			Instantiate(musicBG);
			soundObject.name = "MUSIC_BG";
			DontDestroyOnLoad(soundObject);
			// The SOUND preference defaults to 1, so music stays on unless it was saved as 0.
			if (PlayerPrefs.GetInt("SOUND", 1) == 0) soundObject.GetComponent<AudioSource>().Stop();
		}
		
		// This is written on every launch, but on the first launch the block below then sets U61
		// back to 0.
		EncryptedPlayerPrefs.SetInt("U61", 1);
		// FIRST_LAUNCH stays 0 only until this block runs once, so these defaults are written a
		// single time and later launches keep the saved values.
		if (EncryptedPlayerPrefs.GetInt("FIRST_LAUNCH", 0) == 0) {
			EncryptedPlayerPrefs.SetInt("FIRST_LAUNCH", 1);
			PlayerPrefs.SetInt("SOUND", 1);
			
			EncryptedPlayerPrefs.SetInt("ZEDS", 0);
			
			EncryptedPlayerPrefs.SetInt("U11", 15);
			EncryptedPlayerPrefs.SetInt("U12", 300);
			EncryptedPlayerPrefs.SetInt("UZ11", 10);
			EncryptedPlayerPrefs.SetInt("UZ12", 10);
			
			EncryptedPlayerPrefs.SetInt("U21", 10);
			EncryptedPlayerPrefs.SetInt("U22", 300);
			EncryptedPlayerPrefs.SetInt("UZ21", 10);
			EncryptedPlayerPrefs.SetInt("UZ22", 10);
			
			EncryptedPlayerPrefs.SetInt("U31", 8);
			EncryptedPlayerPrefs.SetInt("U32", 8);
			EncryptedPlayerPrefs.SetInt("U33", 8);
			EncryptedPlayerPrefs.SetInt("U34", 8);
			EncryptedPlayerPrefs.SetInt("UZ31", 10);
			EncryptedPlayerPrefs.SetInt("UZ32", 10);
			EncryptedPlayerPrefs.SetInt("UZ33", 10);
			EncryptedPlayerPrefs.SetInt("UZ34", 10);
			
			EncryptedPlayerPrefs.SetInt("U41", 40);	//chance to spawn bonus
			EncryptedPlayerPrefs.SetInt("UZ41", 10);
			EncryptedPlayerPrefs.SetInt("U42", 1);
			EncryptedPlayerPrefs.SetInt("UZ42", 50);
			EncryptedPlayerPrefs.SetInt("U43", 40);
			EncryptedPlayerPrefs.SetInt("UZ43", 10);
			
			EncryptedPlayerPrefs.SetInt("U51", 0);
			EncryptedPlayerPrefs.SetInt("UZ51", 10);
			
			EncryptedPlayerPrefs.SetInt("U61", 0);
			
			EncryptedPlayerPrefs.SetInt("U71", 0);
			
			
			//fuel
			int _currentTime = int.Parse(System.DateTime.Now.ToString("yyMMddHHmm").Substring(1));
			// The time is formatted as yyMMddHHmm with its first digit dropped; the nine digits
			// left stay below int.MaxValue, while all ten could overflow int.Parse.
			EncryptedPlayerPrefs.SetInt("FUEL_TIME", _currentTime);
			EncryptedPlayerPrefs.SetFloat("FUEL", 8);
			
			// All sixteen achievement keys, 0 to 15, are cleared, and then rank 0 is marked as
			// unlocked.
			for (int i = 0; i < 16; i++){
				EncryptedPlayerPrefs.SetInt("ACHIEVEMENT" + i, 0);
			}
			EncryptedPlayerPrefs.SetInt("ACHIEVEMENT0", 1);
			EncryptedPlayerPrefs.SetInt("BEST_SCORE", 0);
			
			PlayerPrefs.SetInt("TUTORIAL_1", 1);
			PlayerPrefs.SetInt("TUTORIAL_2", 1);
			
			PlayerPrefs.SetInt("FullscreenAdsCount", 1);
			EncryptedPlayerPrefs.SetInt("FREEZEDS_4", 1);
			EncryptedPlayerPrefs.SetInt("FREEZEDS_5", 1);
			EncryptedPlayerPrefs.SetInt("FREEZEDS_6", 1);
			
			PlayerPrefs.SetInt("NEW_USER", 1);
			
			PlayerPrefs.SetInt("FUEL_USED_N_TIMES", 0);
		}
	}
	
	public virtual void  setSOUND ( int _onOff  ){
		if (_onOff == 1) GameObject.Find("MUSIC_BG").GetComponent<AudioSource>().Play();
		else GameObject.Find("MUSIC_BG").GetComponent<AudioSource>().Stop();
	}
}

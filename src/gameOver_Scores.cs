/*
 * Draws one number at Start, chosen by flag: the last score, the best score, or the next rank
 * threshold.
 */
using UnityEngine;

[System.Serializable]
public class gameOver_Scores : MonoBehaviour {


	
	public bool thisIsScore;
	public bool thisIsBestScore;
	public bool thisIsNextRankAt;
	public int[] achievements;

	// Use this for initialization
	public virtual void Start () {
	



		if(thisIsScore)
		   SendMessage ("drawSpriteDigits" , PlayerPrefs.GetInt("SCORE").ToString());
		else if(thisIsBestScore)
			SendMessage ("drawSpriteDigits" , EncryptedPlayerPrefs.GetInt("BEST_SCORE").ToString());
		else if(thisIsNextRankAt){


			int i = 0;
			// Counts unlocked achievements from index 0 up to the first one not set to 1, capped
			// at 16. With 0 to 2 unlocked, i is 3 and achievements[3] is shown, so the array needs
			// 17 entries.
			while (EncryptedPlayerPrefs.GetInt ("ACHIEVEMENT" + i) == 1) {
				i++;   

				if(i == 16)
					break;

			}


			if(i<0)
				i = 0;   

			SendMessage ("drawSpriteDigits" , achievements[i].ToString());

		}

	}

}

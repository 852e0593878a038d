/*
 * At Start, sends drawSpriteDigits to this object with either the stored best score or the
 * achievements entry at the index of the first unearned achievement.
 */
using UnityEngine;

[System.Serializable]
public class rank_Digits : MonoBehaviour
{


    public bool thisIsScore;
    public bool thisIsNextRank;

    public int[] achievements;

    public virtual void Start() {

        if (thisIsScore)
            SendMessage("drawSpriteDigits", EncryptedPlayerPrefs.GetInt("BEST_SCORE").ToString());

        else if (thisIsNextRank) {
            int i = 0;

            while (EncryptedPlayerPrefs.GetInt("ACHIEVEMENT" + i) == 1) {
                i++;

                // Caps the count at 16, so achievements needs at least 17 entries when all are
                // earned.
                if (i == 16) {
                    break;
                }
            }

            if (i < 0) i = 0;
            // Score
            SendMessage("drawSpriteDigits", achievements[i].ToString());
        }
    }

    public virtual void Update() {
    }

}

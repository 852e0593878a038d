/*
 * Shows the rank sprite for the last earned achievement, counting consecutive ACHIEVEMENT keys
 * equal to 1, up to 16.
 */
using UnityEngine;

[System.Serializable]
public class set_Rank : MonoBehaviour
{


    // Public
    public Sprite[] ranks;

    public virtual void Start() {
        int i = 0;

        while (EncryptedPlayerPrefs.GetInt("ACHIEVEMENT" + i) == 1) {
            i++;

            if (i == 16) {
                break;
            }
        }

        // Steps back to the last earned index; with none earned, -1 is clamped to 0.
        i--;

        if (i < 0) i = 0;

        setRankSprite(i);
    }

    public virtual void setRankSprite(int _rank) {
        ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = ranks[_rank];
    }

}

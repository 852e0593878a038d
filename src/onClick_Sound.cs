/*
 * Toggles the stored SOUND setting (default 1, meaning on) and shows the matching sprite. Start
 * records the editor-assigned sprite as the on image, so it must run before any touch. Each toggle
 * sends setSOUND to the first manager found, checking Managers, then Managers_UI, then
 * Managers_START.
 */
using UnityEngine;

[System.Serializable]
public class onClick_Sound : MonoBehaviour
{


    // Public
    public Sprite soundIsOffSprite;
    // Private
    private Sprite soundIsOnSprite;

    public virtual void Start() {
        soundIsOnSprite = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite;
        if (PlayerPrefs.GetInt("SOUND", 1) == 1)
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = soundIsOnSprite;
        else
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = soundIsOffSprite;
    }

    public virtual void touch() {
        // Any stored value other than 1 counts as off, so the next touch writes 1.
        if (PlayerPrefs.GetInt("SOUND", 1) == 1) {
            PlayerPrefs.SetInt("SOUND", 0);
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = soundIsOffSprite;
            // Only one manager is notified, and if none exists the preference still changes.
            if (GameObject.Find("Managers")) GameObject.Find("Managers").SendMessage("setSOUND", 0);
            else if (GameObject.Find("Managers_UI")) GameObject.Find("Managers_UI").SendMessage("setSOUND", 0);
            else if (GameObject.Find("Managers_START")) GameObject.Find("Managers_START").SendMessage("setSOUND", 0);

        } else {
            PlayerPrefs.SetInt("SOUND", 1);
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = soundIsOnSprite;
            if (GameObject.Find("Managers")) GameObject.Find("Managers").SendMessage("setSOUND", 1);
            else if (GameObject.Find("Managers_UI")) GameObject.Find("Managers_UI").SendMessage("setSOUND", 1);
            else if (GameObject.Find("Managers_START")) GameObject.Find("Managers_START").SendMessage("setSOUND", 1);

        }
    }

}

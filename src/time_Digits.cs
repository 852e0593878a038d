/*
 * Runs a level countdown, showing minutes on this object and seconds on secondsObj. Start waits a
 * frame, sends giveLvlTime to Managers, waits another frame, then starts timer; myTime is set only
 * through getLvlTime. stopTimer ends the loop and reports the remaining seconds through leftItems.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class time_Digits : MonoBehaviour
{


    // Private
    private float myTime;
    public GameObject secondsObj;
    private GameObject managers;
    private int minutes;
    private int seconds;
    private bool gameOver;

    public virtual IEnumerator Start() {
        // Delay

        yield return null;
        managers = GameObject.Find("Managers");
        managers.SendMessage("giveLvlTime");
        yield return null;

        StartCoroutine(this.timer());

    }

    // Update is called once per frame
    public virtual void Update() {
    }

    public virtual IEnumerator timer() {
        string currentTime = null;
        string minutesStr = null;
        string secondsStr = null;

        while (!gameOver) {
            minutes = (int)(myTime / 60);
            // For a myTime of 125 this gives minutes 2 and seconds 5, drawn as "2" and "05".
            seconds = (int)(myTime % 60);
            // Time convert.
            currentTime = string.Format("{0:0}{1:00}", minutes, seconds);
            minutesStr = string.Format("{0:0}", minutes);
            secondsStr = string.Format("{0:00}", seconds);

            gameObject.SendMessage("drawSpriteDigits", minutesStr);
            secondsObj.SendMessage("drawSpriteDigits", secondsStr);

            // Timer
            yield return new WaitForSeconds(1);
            // GameOVer
            myTime -= 1;
            // lvlFailed is sent on every tick while myTime is under 1, until gameOver is set.
            if (myTime < 1) managers.SendMessage("lvlFailed");
        }
    }

    // Stop Timer
    public virtual void stopTimer() {
        gameOver = true;

        int leftItemsSeconds = minutes * 60 + seconds;
        managers.SendMessage("leftItems", leftItemsSeconds);
    }

    // Get the level time
    public virtual void getLvlTime(float _time) {
        myTime = _time;
    }

}

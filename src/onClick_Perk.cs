/*
 * Drives a perk button in one of two modes picked in the inspector. In stop mode it tells the
 * object named Managers to stop spawning, then goes into cooldown. In explode mode it switches a
 * flag on every object tagged explodable and tints this sprite red while armed. The button starts
 * in cooldown, so touch does nothing until setPerkIsCooldown(false) is called. Entering cooldown
 * swaps to the cooldown sprite and sends startTimer to timerMinutes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class onClick_Perk : MonoBehaviour
{


    // Public
    public bool thisIsPerkStop;
    public bool thisIsPerkExplode;
    public Sprite perkBGCooldown;
    public Sprite perkSprite;
    public GameObject timerMinutes;
    public GameObject tutStop;
    public GameObject tutExplode;
    // Private
    private GameObject managers;
    private bool flagPerkExplodeActive;
    private bool flagPerkIsCooldown= true;

    public virtual void Start() {
        managers = GameObject.Find("Managers");
        if (flagPerkIsCooldown)
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = perkBGCooldown;
    }

    public virtual IEnumerator touch() {
        if (flagPerkIsCooldown) yield break;

        if (thisIsPerkStop) {
            managers.SendMessage("stopSpawning");
            setPerkIsCooldown(true);
            Instantiate(tutStop);
        }

        else if (thisIsPerkExplode) {
            
            GameObject[] _cars = null;
            _cars = GameObject.FindGameObjectsWithTag("explodable");

            // A second touch while armed disarms through deactivatePerkExplode; the explode branch
            // does not put the button into cooldown in this method.
            if (!flagPerkExplodeActive) {
                foreach (GameObject go in _cars) go.SendMessage("setFlagPerkExplodeActive", true);
                // One frame passes between messaging the cars and marking the perk armed.
                yield return null;
                ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = Color.red;
                flagPerkExplodeActive = true;
                Instantiate(tutExplode);
            }
            else deactivatePerkExplode();
        }
    }

    public virtual void deactivatePerkExplode() {
        flagPerkExplodeActive = false;
        ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = Color.white;

        GameObject[] _cars = null;
        // Cars are looked up again at disarm time, so objects tagged after arming are also
        // cleared.
        _cars = GameObject.FindGameObjectsWithTag("explodable");
        foreach (GameObject go in _cars) go.SendMessage("setFlagPerkExplodeActive", false);

    }

    public virtual void setPerkIsCooldown(bool yesNo) {
        if (yesNo) {
            flagPerkIsCooldown= true;
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = perkBGCooldown;
            timerMinutes.SendMessage("startTimer");
        } else {
            flagPerkIsCooldown = false;
            ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = perkSprite;
        }
    }

}

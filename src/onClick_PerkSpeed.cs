/*
 * Turns a sprite into a hold-to-fast-forward button: while the first touch is held on its
 * collider, Time.timeScale goes up to 3 or 5. It returns to 1 when the finger leaves the collider
 * or lifts. Start destroys the whole object unless the matching upgrade key in
 * EncryptedPlayerPrefs equals 1, and falls back to the main camera for hit testing.
 * flagBeganOnThisTexture makes sliding off or lifting reset the speed only for a press that began
 * here.
 */
using UnityEngine;

[System.Serializable]
public class onClick_PerkSpeed : MonoBehaviour
{


    // Public
    public bool thisIsSpeed;
    public bool thisIsSpeed5x;
    public Camera cam;
    // Private
    private bool flagBeganOnThisTexture;
    private Vector3 cursorPosition;
    private bool flagPerkIsBought;

    public virtual void Start() {
        if (cam == null) cam = Camera.main;

        // If both flags are set, only the key for thisIsSpeed is checked; with neither set, the
        // object stays.
        if (thisIsSpeed && EncryptedPlayerPrefs.GetInt("U42") != 1) Destroy(this.gameObject);
        else if (thisIsSpeed5x && EncryptedPlayerPrefs.GetInt("U61") != 1) Destroy(this.gameObject);
    }

    // Update is called once per frame
    public virtual void Update() {
        if (Input.touchCount > 0) {
            Touch myTouch = Input.touches[0];
            Vector3 wp = cam.ScreenToWorldPoint(myTouch.position);
            Vector2 touchPos = new Vector2(wp.x, wp.y);
            // Handle finger movements based on touch phase.
            if (myTouch.phase == TouchPhase.Began) {
                // If touch occures inside of GameObject
                if (GetComponent<Collider2D>() == Physics2D.OverlapPoint(touchPos)) {
                    flagBeganOnThisTexture = true;
                    ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = Color.gray;
                    touch(true);
                }
            } else if (myTouch.phase == TouchPhase.Moved) {
                // Touch moved outside of area
                if (GetComponent<Collider2D>() != Physics2D.OverlapPoint(touchPos) && flagBeganOnThisTexture) {
                    flagBeganOnThisTexture = false;
                    ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = Color.white;
                    touch(false);
                }
            } else if (myTouch.phase == TouchPhase.Stationary) {
                // Finger is still
                if (GetComponent<Collider2D>() != Physics2D.OverlapPoint(touchPos) && flagBeganOnThisTexture) {
                    flagBeganOnThisTexture = false;
                    ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = Color.white;
                    touch(false);
                }
            }// End stationary
            else if (myTouch.phase == TouchPhase.Ended) {
                if (flagBeganOnThisTexture) {
                    flagBeganOnThisTexture = false;
                    ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = Color.white;
                    touch(false);
                }
            }// End ended
        }// End input.
    }

    public virtual void touch(bool _speedYesNo) {
        // thisIsSpeed takes precedence, giving 3x while held and 1x on release; 5x applies only
        // when thisIsSpeed is false.
        if (thisIsSpeed)
            if (_speedYesNo) Time.timeScale = 3; else Time.timeScale = 1;

        else if (thisIsSpeed5x)
            if (_speedYesNo) Time.timeScale = 5;else Time.timeScale = 1;
    }

}

/*
 * Turns a GUITexture into a button for the first touch. A press that begins on it tints it gray,
 * sliding off cancels the press, and lifting the finger on it sends "touch" to this object; both
 * the cancel and the release restore a half-transparent gray.
 */
using UnityEngine;

[System.Serializable]
public class touchButton : MonoBehaviour {
	private bool flagBeganOnThisTexture = false;
	
	void Start(){
		
	}
	
	void Update() {
		if (Input.touchCount > 0) {
			Touch touch = Input.touches [0];

			// The flag ties a release to a press that began here, so a finger that lands elsewhere
			// and lifts on the texture fires nothing.
			if (touch.phase == TouchPhase.Began && GetComponent<GUITexture>().HitTest(touch.position)) {
				flagBeganOnThisTexture = true;
				
				GetComponent<GUITexture>().color = Color.gray;

			} else if (touch.phase == TouchPhase.Moved && !GetComponent<GUITexture>().HitTest(touch.position) && flagBeganOnThisTexture) {
				//проведен палец за пределы текстуры
				flagBeganOnThisTexture = false;
				GetComponent<GUITexture>().color = new Color (0.5f, 0.5f, 0.5f, 0.5f);

			} else if (touch.phase == TouchPhase.Ended && GetComponent<GUITexture>().HitTest(touch.position) && flagBeganOnThisTexture) {
				//отпущен палец на текстуре
				flagBeganOnThisTexture = false;
				gameObject.SendMessage("touch");

				GetComponent<GUITexture>().color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
			}
		}		
	}	
}

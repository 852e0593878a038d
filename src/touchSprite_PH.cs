/*
 * Uses the same first-touch press handling as a collider button, but shows feedback through
 * visibility rather than tint. The SpriteRenderer is enabled while a press that began on the
 * collider is held, and disabled when the press slides off, ends or is cancelled. Ending or
 * cancelling an active press also sends "touch" to this object.
 */
using UnityEngine;

[System.Serializable]
public class touchSprite_PH : MonoBehaviour {
	public Camera cam;
	public bool setCamGUI;
	private bool flagBeganOnThisTexture = false;
	private Vector3 cursorPosition;	
	
	void Start(){	
		// An assigned camera takes priority; otherwise setCamGUI chooses between the main camera
		// and the camera on the object named CameraGUI.
		if(cam == null && !setCamGUI)
			cam = Camera.main;
		else if(cam == null && setCamGUI)
			cam = GameObject.Find("CameraGUI").GetComponent<Camera>();
	}
		
	void Update() {
		if (Input.touchCount > 0) {
			Touch touch = Input.touches [0];
						
			Vector3 pos = cam.ScreenToWorldPoint(touch.position);
        	Vector2 pos2D = new Vector2(pos.x, pos.y);
            
			// The hit test uses the collider, so it still works while the renderer is disabled; it
			// counts only when OverlapPoint returns this object's own collider.
			if (touch.phase == TouchPhase.Began && GetComponent<Collider2D>() == Physics2D.OverlapPoint(pos2D)) {
				flagBeganOnThisTexture = true;				
				
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).enabled = true;
			} else if (touch.phase == TouchPhase.Moved && GetComponent<Collider2D>() != Physics2D.OverlapPoint(pos2D) && flagBeganOnThisTexture) {
				//проведен палец за пределы текстуры
				flagBeganOnThisTexture = false;
				
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).enabled = false;
			} else if (touch.phase == TouchPhase.Ended && flagBeganOnThisTexture) {
				//отпущен палец на текстуре
				flagBeganOnThisTexture = false;
				gameObject.SendMessage("touch");
				
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).enabled = false;
			} else if (touch.phase == TouchPhase.Canceled && flagBeganOnThisTexture) {
				flagBeganOnThisTexture = false;
				gameObject.SendMessage("touch");
				
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).enabled = false;
			}
		}
	}
}

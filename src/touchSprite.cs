/*
 * Turns a sprite with a Collider2D into a button driven by the first touch, hit-tested in world
 * space through a chosen camera. A press that begins on the collider tints the sprite gray;
 * sliding off cancels it, while a release or a cancelled touch sends "touch" to this object and
 * restores white. setFlagIsUnavailable dims the sprite to alpha 0.2 and makes Update ignore
 * touches until the flag is cleared.
 */
using UnityEngine;

[System.Serializable]
public class touchSprite : MonoBehaviour {
	public Camera cam;
	public bool setCamGUI;
	private bool flagBeganOnThisTexture = false;
	private Vector3 cursorPosition;	
	
	private bool flagIsUnavailable = false;
	
	void Start(){	
		// An assigned camera takes priority; otherwise setCamGUI chooses between the main camera
		// and the camera on the object named CameraGUI.
		if(cam == null && !setCamGUI)
			cam = Camera.main;
		else if(cam == null && setCamGUI)
			cam = GameObject.Find("CameraGUI").GetComponent<Camera>();
		
		// The flag can only be true here if setFlagIsUnavailable(true) was called before Start
		// ran.
		if(flagIsUnavailable){
			var tempColor = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color;
			tempColor.a = 0.2f;
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = tempColor;
		}
	}
	
	void Update() {	
				
		if(flagIsUnavailable) return;
		
		
		if (Input.touchCount > 0) {
			Touch touch = Input.touches [0];
						
			// Only x and y of the converted point are kept for the 2D overlap test.
			Vector3 pos = cam.ScreenToWorldPoint(touch.position);
        	Vector2 pos2D = new Vector2(pos.x, pos.y);
						
			// The press counts only when the collider returned by OverlapPoint is this object's
			// own.
			if (touch.phase == TouchPhase.Began && GetComponent<Collider2D>() == Physics2D.OverlapPoint(pos2D)) {
				flagBeganOnThisTexture = true;
				
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = Color.gray;

			} else if (touch.phase == TouchPhase.Moved && GetComponent<Collider2D>() != Physics2D.OverlapPoint(pos2D) && flagBeganOnThisTexture) {
				//проведен палец за пределы текстуры
				flagBeganOnThisTexture = false;
				
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = Color.white;

			} else if (touch.phase == TouchPhase.Ended && flagBeganOnThisTexture) {
				//отпущен палец на текстуре
				flagBeganOnThisTexture = false;
				// A release fires wherever the finger is, as long as the press began here and no
				// move off the collider cleared the flag first.
				gameObject.SendMessage("touch");
				
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = Color.white;
			} else if (touch.phase == TouchPhase.Canceled && flagBeganOnThisTexture) {
				flagBeganOnThisTexture = false;
				// A cancelled touch is treated like a release and still sends "touch" while a
				// press is active.
				gameObject.SendMessage("touch");
				
				((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = Color.white;
			}
		}		
	}
	
	/// <summary>
	/// Only the alpha channel is changed, so any tint already on the sprite is kept.
	/// </summary>
	public void setFlagIsUnavailable(bool yesNo){
		if(yesNo)
		{
			flagIsUnavailable = true;
			Color tempColor = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color;
			float alphaLevel = 0.2f;
			tempColor.a = alphaLevel;
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = tempColor;
		}
		else
		{
			flagIsUnavailable = false;
			Color tempColor = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color; 
			int alphaLevel = 1;
			tempColor.a = alphaLevel;
			((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).color = tempColor;
		}
		
		
	}
}

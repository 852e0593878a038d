/*
 * Draws a number string as a row of GUITexture digits. Each call destroys the previous children,
 * then clones digitTexture once per character. Each clone is sized like this object's own inset,
 * shifted right by its index times the width, parented here, and given one of ten textures.
 */
using UnityEngine;

[System.Serializable]
public class DigitTextureDisplay : MonoBehaviour {


	
	public GUITexture digitTexture;
	public Texture2D digit0;
	public Texture2D digit1;
	public Texture2D digit2;
	public Texture2D digit3;
	public Texture2D digit4;
	public Texture2D digit5;
	public Texture2D digit6;
	public Texture2D digit7;
	public Texture2D digit8;
	public Texture2D digit9;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void drawDigits ( string number  ) {

		// ----------------------------------------------

		foreach (Transform _child in transform) { 


			// Destroy takes effect at the end of the frame, so the old digits still exist while
			// the new ones are added.
			Destroy(_child.gameObject);


		}
		
		// ----------------------------------------------
		
		
		var totalDigits = number.Length;
		
		
		for(int i=0;i<totalDigits;i++){
			
			var yourChar = number.Substring(i, 1);
			
			
			
			var drawDigit = GUITexture.Instantiate(digitTexture, transform.position ,Quaternion.identity );
			
			Rect _prefsPixelInset = drawDigit.pixelInset;
			Rect _parentPixelInset = GetComponent<GUITexture>().pixelInset;

			_prefsPixelInset.width = _parentPixelInset.width;
			_prefsPixelInset.height = _parentPixelInset.height;
			_prefsPixelInset.x = _parentPixelInset.x;
			_prefsPixelInset.y = _parentPixelInset.y;
			// Example: a parent inset at x 10 with width 20 puts digit 0 at 10, digit 1 at 30 and
			// digit 2 at 50.
			_prefsPixelInset.x = _prefsPixelInset.x + (i*_prefsPixelInset.width);

			drawDigit.pixelInset = _prefsPixelInset;
			
			
			drawDigit.transform.parent = transform;
			
			
			// A character that is not 0 to 9 keeps the clone's prefab texture.
			if(yourChar == "0")
				drawDigit.texture = digit0;
			else if(yourChar == "1")
				drawDigit.texture = digit1;
			else if(yourChar == "2")
				drawDigit.texture = digit2;
			else if(yourChar == "3")
				drawDigit.texture = digit3;
			else if(yourChar == "4")
				drawDigit.texture = digit4;		
			else if(yourChar == "5")
				drawDigit.texture = digit5;	
			else if(yourChar == "6")
				drawDigit.texture = digit6;	
			else if(yourChar == "7")
				drawDigit.texture = digit7;	
			else if(yourChar == "8")
				drawDigit.texture = digit8;		
			else if(yourChar == "9")
				drawDigit.texture = digit9;	
			
			
		}//end of for i
	}
}

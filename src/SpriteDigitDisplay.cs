/*
 * Draws a number string as a row of sprite digits. Each call clears the old children, then clones
 * spriteDigit per character, steps it right by spacing and parents it here. It also copies this
 * object's sorting order, color and layer, so the digits match it and sort with it.
 */
using UnityEngine;

[System.Serializable]
public class SpriteDigitDisplay : MonoBehaviour {


	/// <summary>
	/// These defaults apply to new components; values saved in a scene or prefab replace them.
	/// </summary>
	public SpriteDigitDisplay () {

		alignLeft = true;
		spacing = 0.5f;

	}


	
	public GameObject spriteDigit;
	public Sprite[] digitSprites;
	public bool alignLeft;
	public bool alignCenter;
	public bool alignRight;
	public float spacing;

	public virtual void drawSpriteDigits ( string number  ) {
		
		// ----------------------------------------------
		
		foreach (Transform _child in transform) { 
			
			
			Destroy(_child.gameObject);
			

		}
		
		// ----------------------------------------------
		
		
		var totalDigits = number.Length;
		
		
		for(int i=0;i<totalDigits;i++){
			
			var yourChar = number.Substring(i, 1);
			
			var drawDigit = GameObject.Instantiate(spriteDigit, transform.position ,Quaternion.identity )as GameObject;
			
			
			drawDigit.transform.position = new Vector3(drawDigit.transform.position.x+i*spacing,drawDigit.transform.position.y,drawDigit.transform.position.z);
	
			drawDigit.transform.parent = transform;
			
			(drawDigit.GetComponent(typeof(Renderer)) as Renderer).sortingOrder = (drawDigit.transform.parent.GetComponent(typeof(Renderer)) as Renderer).sortingOrder;
			
			
			if(alignCenter){

				// Centering shifts each digit left by half the row length. With an unscaled
				// parent, three digits and spacing 0.5, offsets 0, 0.5 and 1 become -0.5, 0 and
				// 0.5.
				drawDigit.transform.localPosition = new Vector3((drawDigit.transform.localPosition.x-(totalDigits-1)*(spacing/2)),drawDigit.transform.localPosition.y,drawDigit.transform.localPosition.z);


			}
			
						
			// The string must hold only digits, since int.Parse throws on anything else, and
			// digitSprites needs entries 0 through 9.
			var digitIndex = int.Parse(yourChar);
			
			(drawDigit.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = digitSprites[digitIndex];
			
			
			(drawDigit.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color = (drawDigit.transform.parent.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).color;

			drawDigit.layer = drawDigit.transform.parent.gameObject.layer;



		}//end of for loop!
		
	}



	public virtual void clearDigits () {

		// ----------------------------------------------

		foreach (Transform _child in transform) { 
			
			
			Destroy(_child.gameObject);

			
		}
		// ----------------------------------------------
		

	}

}

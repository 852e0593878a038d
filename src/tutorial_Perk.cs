/*
 * Floats this sprite upward at one unit per second while fading it, then destroys it. _delta grows
 * by 0.1 per second, so the object lives about 16 seconds, and alpha, which falls at the same
 * rate, drops by 1.6 over that time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tutorial_Perk : MonoBehaviour {	
	
	IEnumerator Start () {		
		float _delta = 0;	
		SpriteRenderer _renderer = (SpriteRenderer)GetComponent(typeof(SpriteRenderer));
		
		while(_delta < 1.6f){
			_delta += Time.deltaTime * 0.1f;
			
			Vector3 tempVec = transform.position;
			tempVec.y = transform.position.y + Time.deltaTime;
			transform.position = tempVec;
			
			Color tempColor = _renderer.color;
			tempColor.a = _renderer.color.a - Time.deltaTime * 0.1f;
			_renderer.color = tempColor;
			
			yield return null;	
		}
		
		Destroy(gameObject);
	}
}

/*
 * Keeps this object on a target's x and z position. setSprite picks one of the sprites from the
 * target's y rotation, and setTarget must run first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class setRotation : MonoBehaviour {
	public Sprite[] sprites;
	private int numOfSprites;
	private GameObject target;
	
	public virtual void  Start (){
		numOfSprites = sprites.Length;
	}
	
	public virtual void  Update (){
		if (target == null) return;
		Vector3 _posX = transform.position;
		_posX.x = target.transform.position.x;
		transform.position = _posX;
		Vector3 _posZ = transform.position;
		_posZ.z = target.transform.position.z;
		transform.position = _posZ;
	}	
	
	public virtual IEnumerator  setSprite (){
		yield return null; //wait for class return targetPoint
		yield return null;
		var _parentYAngle = target.transform.eulerAngles.y - 90;
		if (_parentYAngle < 0) _parentYAngle += 360;
		// The angle, shifted by 90 and wrapped into 0-360, is rounded to the nearest sprite slot.
		// With 8 sprites, y 180 gives 90/45 = slot 2; y 80 gives 350/45 ≈ 7.8, which rounds to 8
		// and wraps to 0.
		int _spriteNum = Mathf.RoundToInt(_parentYAngle / (360f / numOfSprites));
		if (_spriteNum >= numOfSprites) _spriteNum = 0;
		(GetComponent(typeof(SpriteRenderer)) as SpriteRenderer).sprite = sprites[_spriteNum];
	}
	
	public virtual void  setTarget ( GameObject _obj  ){
		target = _obj;
	}
}

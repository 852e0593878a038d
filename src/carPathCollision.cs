/*
 * When a child trigger touches an object tagged pathBall, it tells the parent which ball was hit,
 * then asks the parent to update its sprite.
 */
using UnityEngine;

[System.Serializable]
public class carPathCollision : MonoBehaviour {


	
	GameObject parentCache;

	// Use this for initialization
	public virtual void Start () {

		  parentCache = transform.parent.gameObject;
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

	public virtual void OnTriggerEnter ( Collider other  ) {

		if (other.tag == "pathBall") {

			transform.parent.SendMessage ("collidePathBall" , other.gameObject );
			transform.parent.SendMessage ("callSetSprite");

		}

	}

}

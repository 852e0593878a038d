/*
 * Tells any pathBall-tagged collider entering this trigger to callDrawInRed.
 */
using UnityEngine;


[System.Serializable]
public class Bump_Collision : MonoBehaviour {

	public virtual void OnTriggerEnter ( Collider other  ) {
		print( "Bump collided with: " + other );
		if (other.tag == "pathBall") {
			other.SendMessage("callDrawInRed");
		}
	}
}

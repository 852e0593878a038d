/*
 * When a pathBall enters this trigger, sends collidedWithGarage to the ball with this object's
 * name.
 */
using UnityEngine;
using System;

[System.Serializable]
public class garage_Collision : MonoBehaviour {


	
	public bool thisIsGarage;
	public bool thisIsGarageExit;

	public virtual void OnTriggerEnter ( Collider other  ) {

		if (other.tag == "pathBall") {
			other.SendMessage ("collidedWithGarage" , gameObject.name);
		}

	}

}

/*
 * Reports bumps to the car set through setCar only during its first half second; after that it
 * removes its parent's Rigidbody and destroys itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class pathChild_Collision : MonoBehaviour {
	private GameObject car;
	private string carName;
	
	public virtual IEnumerator  Start (){
		yield return new WaitForSeconds(0.5f);
		Destroy(transform.parent.gameObject.GetComponent<Rigidbody>());
		Destroy(gameObject);
	}
	
	public virtual void  setCar ( GameObject _obj  ){
		car = _obj;
	}
	
	public virtual IEnumerator  OnTriggerEnter ( Collider other  ){
		if (other.name == "Bump"){ // car in path will stop
			while (!car) yield return null;
			car.SendMessage("drawPathInRed");
		} 
	}
}

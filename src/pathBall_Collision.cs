/*
 * Tells its car where a drawn path point lands. A bump or another car's garage turns the path red,
 * and the car's own bay marks it green; a busy bay also sends callBusy. setCar supplies the car
 * and passes it to the child collider.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class pathBall_Collision : MonoBehaviour {
	public GameObject child;
	
	private GameObject car;
	private string carName;
	
	public virtual void  setCar ( GameObject _obj  ){
		car = _obj;
		carName = car.name;
		child.SendMessage("setCar", car);
	}
	
	public virtual IEnumerator  OnTriggerEnter ( Collider other  ){
		if (other.name == "Bump"){ // car in path will stop
			while (!car) yield return null;
			car.SendMessage("drawPathInRed");
		} else if (other.name == "PathBay" + carName + "Busy"){ // green path is destroyed and led indicator red
			while (!car) yield return null;
			car.SendMessage("drawPathBay", gameObject);
			car.SendMessage("callBusy", int.Parse(carName.Substring(3, 1)));
		} else if (other.name == "PathBay" + carName ){ // green path
			while (!car) yield return null;
			car.SendMessage("drawPathBay", gameObject);
		} else if (other.tag == "garage"){ // другой гараж
			while (!car) yield return null;
			if (other.name == "Garage" + carName) yield break;
			if (other.name == "GarageExit" + carName) yield break;
			car.SendMessage("drawPathInRed");
		} 
	}
}

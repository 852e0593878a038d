/*
 * Routes a car body's trigger hits to its parent through SendMessage. It reports crashes with
 * other cars, runs a garage sequence using triggers named Garage, GarageCenter and GarageExit with
 * the parent's name appended, and handles U-turns and exits. Reaching GarageCenter marks the car
 * as serviced, so a later exit-tagged trigger calls exitCar instead of uTurn.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class carBodyCollisinBckp : MonoBehaviour {

	private bool flagStaysInGarage;
	private bool flagWasInGarageCenter;
	private bool flagExitedGarage;

	private string parentName;

	private GameObject myParent;

	public virtual IEnumerator Start () {
		myParent = transform.parent.gameObject;
		yield return null;
		// parentName is set one frame after Start begins.
		parentName = myParent.name;
	}
	
	public virtual void OnTriggerEnter ( Collider other  ) {
		if (other.tag == "car") {
			myParent.SendMessage("carCrash");
		}
		else if (other.name == "Garage" + parentName && !flagWasInGarageCenter) {
			myParent.SendMessage("getInGarage",other.gameObject);
			flagStaysInGarage = true;
		}
		else if (other.name == "GarageCenter" + parentName && !flagWasInGarageCenter) {
			myParent.SendMessage("getOutOfGarage",other.gameObject);
			flagWasInGarageCenter = true;
		}
		else if (other.name == "GarageExit" + parentName && flagWasInGarageCenter && flagStaysInGarage) {
			myParent.SendMessage("readyAfterGarage",other.gameObject);
		}
		else if (other.tag == "garage" && other.name != "GarageExit" + parentName) {
			myParent.SendMessage("uTurn");
		}
		else if (other.tag == "uturn") {
			myParent.SendMessage("uTurn");
		}
		else if (other.tag == "exit") {
			if (flagWasInGarageCenter) {
				myParent.SendMessage("exitCar");
			}
			else
			myParent.SendMessage("uTurn");
		}
	}
	
	public virtual void OnTriggerExit ( Collider other  ) {
		// Leaving this car's GarageExit after servicing, while still marked inside its Garage,
		// turns it around.
		if (other.name == "GarageExit" + parentName && flagWasInGarageCenter && flagStaysInGarage) {
			myParent.SendMessage("uTurn");
		}
		else if (other.name == "Garage" + parentName) {
			flagStaysInGarage = false;
		}
	}
}

/*
 * Routes a car body's trigger hits to its parent and to Managers, after a startup grace period.
 * Start caches the parent and Managers and reads the car number from the parent's name, and
 * OnTriggerEnter ignores triggers for about 0.1 s. Garage entry renames the matching PathBayCar
 * object with a Busy suffix. Leaving through GarageExit after servicing removes that suffix and
 * may show tutorial 2. Exit triggers are ignored until the car has left one once. Uturn triggers
 * are skipped while setFlagCarIsOnPath has set the on-path flag.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class carBodyCollision : MonoBehaviour {

	private bool flagStaysInGarage;
	private bool flagWasInGarageCenter;
	private bool flagExitedGarage;
	private bool flagExitActive;
	private bool flagCarIsOnPath;

	private string parentName;

	private GameObject myParent;
	private GameObject managers;

	private bool doNotCollide = true;
	private int busyGarageNum;
	private int carNum;

	public virtual IEnumerator Start () {
		managers = GameObject.Find("Managers");
		myParent = transform.parent.gameObject;
		yield return null;
		parentName = myParent.name;
		// Takes the single character at index 3 of the parent name, so a parent named Car5 gives
		// carNum 5. int.Parse throws if that character is not a digit.
		carNum = int.Parse(parentName.Substring(3, 1));
		yield return new WaitForSeconds(0.1f);
		doNotCollide = false;
	}
	
	public virtual void OnTriggerEnter ( Collider other  ) {
		if (doNotCollide) return ;
		if (other.tag == "car") {
			myParent.SendMessage("carCrash");
		}
		else if (other.name == "Garage" + parentName && !flagWasInGarageCenter) {
			myParent.SendMessage("getInGarage",other.gameObject);
			managers.SendMessage("drawProgress",myParent.name);
			flagStaysInGarage = true;
			GameObject garageBayBusy = GameObject.Find("PathBayCar" + carNum);
			if (garageBayBusy) {
				// With Busy appended, a later Find for PathBayCar plus carNum no longer matches
				// this bay until the GarageExit branch removes the suffix.
				garageBayBusy.name = garageBayBusy.name + "Busy";
			}
		}
		else if (other.name == "GarageCenter" + parentName && !flagWasInGarageCenter) {
			myParent.SendMessage("getOutOfGarage",other.gameObject);
			flagWasInGarageCenter = true;
			myParent.SendMessage("setFlagWasInGarage");
		}
		else if (other.name == "GarageExit" + parentName && flagWasInGarageCenter && flagStaysInGarage) {
			myParent.SendMessage("readyAfterGarage",other.gameObject);
			managers.SendMessage("undrawProgress",myParent.name);
			GameObject garageBayProcess = GameObject.Find("PathBayCar" + carNum + "Busy");
			if (garageBayProcess) {
				garageBayProcess.name = garageBayProcess.name.Replace("Busy", string.Empty);
			}
			if (PlayerPrefs.GetInt("TUTORIAL_2", 1) == 1)
			managers.SendMessage("showTutorial", 2);
		}
		else if (other.tag == "garage" && other.name == "GarageExit" + parentName && flagWasInGarageCenter) {
			myParent.SendMessage("uTurn");
		}
		else if (other.tag == "garage" && other.name != "GarageExit" + parentName) {
			myParent.SendMessage("uTurn");
		}
		else if (other.tag == "uturn" && !flagStaysInGarage && !flagCarIsOnPath) {
			myParent.SendMessage("uTurn");
		}
		else if (other.tag == "uturn" && flagStaysInGarage && flagWasInGarageCenter && !flagCarIsOnPath) {
			myParent.SendMessage("uTurn");
		}
		else if (other.tag == "exit") {
			// flagExitActive stays false until OnTriggerExit sees the car leave an exit trigger.
			if (!flagExitActive || flagStaysInGarage) return ;
			if (flagWasInGarageCenter) {
				myParent.SendMessage("exitCar");
			}
			else
			myParent.SendMessage("uTurn");
		}
		else if (other.tag == "uturn_2") {
			myParent.SendMessage("uTurn");
		}
	}
	
	public virtual void OnTriggerExit ( Collider other  ) {
		if (other.name == "Garage" + parentName) {
			flagStaysInGarage = false;
		}
		if (other.tag == "exit" && !flagExitActive) {
			flagExitActive = true;
		}
	}
	
	public virtual void setFlagCarIsOnPath ( bool yesNo  ) {
		if (yesNo) {
			flagCarIsOnPath = true;
		}
		else
		flagCarIsOnPath = false;
	}
}

using UnityScript.Lang;
using Boo.Lang.Runtime;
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
		managers = (GameObject) GameObject.Find("Managers");
		myParent = (GameObject) ((Component) ((Component) this).transform.parent).gameObject;
		yield return (Coroutine) null;
		parentName = ((Object) myParent).name;
		carNum = UnityBuiltins.parseInt(parentName.Substring(3, 1));
		yield return new WaitForSeconds(0.1f);
		doNotCollide = false;
	}
	
	public virtual void OnTriggerEnter ( Collider other  ) {
		if (doNotCollide) return ;
		if (((Component) other).tag == "car") {
			myParent.SendMessage("carCrash");
		}
		else if (((Object) other).name == RuntimeServices.op_Addition( "Garage" , parentName ) && !flagWasInGarageCenter) {
			myParent.SendMessage("getInGarage",((Component) other).gameObject);
			managers.SendMessage("drawProgress",((Object) myParent).name);
			flagStaysInGarage = true;
			GameObject garageBayBusy = ((GameObject) GameObject.Find(RuntimeServices.op_Addition( "PathBayCar" , ((object) carNum) )));
			if ((bool) garageBayBusy) {
				((Object) garageBayBusy).name = RuntimeServices.op_Addition( ((Object) garageBayBusy).name , "Busy" );
			}
		}
		else if (((Object) other).name == RuntimeServices.op_Addition( "GarageCenter" , parentName ) && !flagWasInGarageCenter) {
			myParent.SendMessage("getOutOfGarage",((Component) other).gameObject);
			flagWasInGarageCenter = true;
			myParent.SendMessage("setFlagWasInGarage");
		}
		else if (((Object) other).name == RuntimeServices.op_Addition( "GarageExit" , parentName ) && flagWasInGarageCenter && flagStaysInGarage) {
			myParent.SendMessage("readyAfterGarage",((Component) other).gameObject);
			managers.SendMessage("undrawProgress",((Object) myParent).name);
			GameObject garageBayProcess = ((GameObject) GameObject.Find(RuntimeServices.op_Addition( RuntimeServices.op_Addition( "PathBayCar" , ((object) carNum) ) , "Busy" )));
			if ((bool) garageBayProcess) {
				((Object) garageBayProcess).name = ((Object) garageBayProcess).name.Replace("Busy", string.Empty);
			}
			if (PlayerPrefs.GetInt("TUTORIAL_2", 1) == 1)
			managers.SendMessage("showTutorial", 2);
		}
		else if (((Component) other).tag == "garage" && ((Object) other).name == RuntimeServices.op_Addition( "GarageExit" , parentName ) && flagWasInGarageCenter) {
			myParent.SendMessage("uTurn");
		}
		else if (((Component) other).tag == "garage" && ((Object) other).name != RuntimeServices.op_Addition( "GarageExit" , parentName )) {
			myParent.SendMessage("uTurn");
		}
		else if (((Component) other).tag == "uturn" && !flagStaysInGarage && !flagCarIsOnPath) {
			myParent.SendMessage("uTurn");
		}
		else if (((Component) other).tag == "uturn" && flagStaysInGarage && flagWasInGarageCenter && !flagCarIsOnPath) {
			myParent.SendMessage("uTurn");
		}
		else if (((Component) other).tag == "exit") {
			if (!flagExitActive || flagStaysInGarage) return ;
			if (flagWasInGarageCenter) {
				myParent.SendMessage("exitCar");
			}
			else
			myParent.SendMessage("uTurn");
		}
		else if (((Component) other).tag == "uturn_2") {
			myParent.SendMessage("uTurn");
		}
	}
	
	public virtual void OnTriggerExit ( Collider other  ) {
		if (((Object) other).name == RuntimeServices.op_Addition( "Garage" , parentName )) {
			flagStaysInGarage = false;
		}
		if (((Component) other).tag == "exit" && !flagExitActive) {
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
	
	public virtual void Main () {}
}

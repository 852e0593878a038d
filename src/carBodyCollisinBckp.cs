using UnityScript.Lang;
using Boo.Lang.Runtime;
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
		myParent = (GameObject) ((Component) ((Component) this).transform.parent).gameObject;
		yield return (Coroutine) null;
		parentName = ((Object) myParent).name;
	}
	
	public virtual void OnTriggerEnter ( Collider other  ) {
		if (((Component) other).tag == "car") {
			myParent.SendMessage("carCrash");
		}
		else if (((Object) other).name == RuntimeServices.op_Addition( "Garage" , parentName ) && !flagWasInGarageCenter) {
			myParent.SendMessage("getInGarage",((Component) other).gameObject);
			flagStaysInGarage = true;
		}
		else if (((Object) other).name == RuntimeServices.op_Addition( "GarageCenter" , parentName ) && !flagWasInGarageCenter) {
			myParent.SendMessage("getOutOfGarage",((Component) other).gameObject);
			flagWasInGarageCenter = true;
		}
		else if (((Object) other).name == RuntimeServices.op_Addition( "GarageExit" , parentName ) && flagWasInGarageCenter && flagStaysInGarage) {
			myParent.SendMessage("readyAfterGarage",((Component) other).gameObject);
		}
		else if (((Component) other).tag == "garage" && ((Object) other).name != RuntimeServices.op_Addition( "GarageExit" , parentName )) {
			myParent.SendMessage("uTurn");
		}
		else if (((Component) other).tag == "uturn") {
			myParent.SendMessage("uTurn");
		}
		else if (((Component) other).tag == "exit") {
			if (flagWasInGarageCenter) {
				myParent.SendMessage("exitCar");
			}
			else
			myParent.SendMessage("uTurn");
		}
	}
	
	public virtual void OnTriggerExit ( Collider other  ) {
		if (((Object) other).name == RuntimeServices.op_Addition( "GarageExit" , parentName ) && flagWasInGarageCenter && flagStaysInGarage) {
			myParent.SendMessage("uTurn");
		}
		else if (((Object) other).name == RuntimeServices.op_Addition( "Garage" , parentName )) {
			flagStaysInGarage = false;
		}
	}
	
	public virtual void Main () {}
}

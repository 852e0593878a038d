/*
 * On touch, asks Managers to show its loading screen and then loads the sUpgrades scene, so the
 * loading visual is requested before the scene switch.
 */
using UnityEngine;

[System.Serializable]
public class onClick_GameOverContinue : MonoBehaviour
{
	///////////////////////////////////////////////////
	//						START					 //
	///////////////////////////////////////////////////

	public virtual void Start ()
	{
	}
	
	///////////////////////////////////////////////////
	//						TOUCH					 //
	///////////////////////////////////////////////////

	public virtual void touch () 
	{
		GameObject.Find("Managers").SendMessage("showLoading");
		Application.LoadLevel("sUpgrades");
	}
}

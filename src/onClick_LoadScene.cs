/*
 * Touch handler that loads the scene named in loadScene. It first asks the first manager object
 * found, checked in the order Managers, Managers_UI, Managers_START, to show its loading screen;
 * if none exists, the scene still loads.
 */
using UnityEngine;

[System.Serializable]
public class onClick_LoadScene : MonoBehaviour
{
	public string loadScene;
	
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
		if(GameObject.Find("Managers"))
			GameObject.Find("Managers").SendMessage("showLoading");
		else
		if(GameObject.Find("Managers_UI"))
			GameObject.Find("Managers_UI").SendMessage("showLoading");
		else
		if(GameObject.Find("Managers_START"))
			GameObject.Find("Managers_START").SendMessage("showLoading");

		Application.LoadLevel(loadScene);
	}
}

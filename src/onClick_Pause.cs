/*
 * Pause button that stops game time and moves itself and any speed-perk buttons off screen to y
 * 30. It then spawns the PAUSE overlay and asks Managers for pause-screen ads. showPauseButtonBack
 * reverses this, using the resting heights that Start records.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class onClick_Pause : MonoBehaviour
{
	public GameObject PAUSE;	
	/// <summary>
	/// Resting heights saved in Start; a perk button absent at that moment keeps 0, which is the y
	/// it would be restored to.
	/// </summary>
	private float posY;
	private float speedButtonPosY;
	private float speed5xButtonPosY;
	private GameObject managers;
	
	///////////////////////////////////////////////////
	//						START					 //
	///////////////////////////////////////////////////

	public virtual IEnumerator Start ()
	{
		managers = GameObject.Find("Managers");
		// Positions are read one frame later, after every Start on the first frame has run.
		yield return null;
		
		posY = transform.position.y;
		
		if(GameObject.Find("button_PerkSpeed"))
			speedButtonPosY = GameObject.Find("button_PerkSpeed").transform.position.y;

		if(GameObject.Find("button_PerkSpeed5x"))
			speed5xButtonPosY = GameObject.Find("button_PerkSpeed5x").transform.position.y;
	}
	
	///////////////////////////////////////////////////
	//						TOUCH					 //
	///////////////////////////////////////////////////

	public virtual void touch () 
	{
		// Freezes time-scaled motion until showPauseButtonBack sets it back to 1.
		Time.timeScale = 0;
		transform.position = new Vector3(transform.position.x,30,transform.position.z);
		Instantiate(PAUSE);
		
		if(GameObject.Find("button_PerkSpeed"))
			GameObject.Find("button_PerkSpeed").transform.position = new Vector3(GameObject.Find("button_PerkSpeed").transform.position.x, 30,GameObject.Find("button_PerkSpeed").transform.position.z);

		if(GameObject.Find("button_PerkSpeed5x"))
			GameObject.Find("button_PerkSpeed5x").transform.position = new Vector3(GameObject.Find("button_PerkSpeed5x").transform.position.x, 30,GameObject.Find("button_PerkSpeed5x").transform.position.z);
		
		managers.SendMessage("showAdsOnPauseScreen");
	}

	public virtual void showPauseButtonBack () 
	{
		// Restores normal time and puts each button back at the y saved in Start.
		Time.timeScale = 1;
		transform.position = new Vector3(transform.position.x,posY,transform.position.z);
		
		if(GameObject.Find("button_PerkSpeed"))
			GameObject.Find("button_PerkSpeed").transform.position = new Vector3(GameObject.Find("button_PerkSpeed").transform.position.x, speedButtonPosY,GameObject.Find("button_PerkSpeed").transform.position.z);

		if(GameObject.Find("button_PerkSpeed5x"))
			GameObject.Find("button_PerkSpeed5x").transform.position = new Vector3(GameObject.Find("button_PerkSpeed5x").transform.position.x, speed5xButtonPosY,GameObject.Find("button_PerkSpeed5x").transform.position.z);
	}	
}

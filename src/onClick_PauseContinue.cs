/*
 * Pause overlay's continue button: touch tells button_Pause to restore time and buttons, then
 * destroys its parent, removing the overlay.
 */
using UnityEngine;

[System.Serializable]
public class onClick_PauseContinue : MonoBehaviour
{
	private GameObject pauseButton;
	
	///////////////////////////////////////////////////
	//						START					 //
	///////////////////////////////////////////////////

	public virtual void Start ()
	{
		// Looked up once, so button_Pause must exist when this overlay starts.
		pauseButton = GameObject.Find("button_Pause");
	}
	
	///////////////////////////////////////////////////
	//						TOUCH					 //
	///////////////////////////////////////////////////

	public virtual void touch () 
	{
		pauseButton.SendMessage("showPauseButtonBack");
		Destroy(transform.parent.gameObject);
	}
}

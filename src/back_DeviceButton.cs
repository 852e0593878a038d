/*
 * Routes the device back key (Escape) by flag, first true flag winning: send touch to this object,
 * quit the app, or handle pause.
 */
using UnityEngine;



[System.Serializable]
public class back_DeviceButton : MonoBehaviour {


	
	public bool thisIsBack;
	public bool thisIsSTART;
	public bool thisIsPause;

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)&&thisIsBack) {

			SendMessage ("touch");

		}	else  if (Input.GetKeyDown (KeyCode.Escape)&&thisIsSTART) {

			Application.Quit();

		}	else  if (Input.GetKeyDown (KeyCode.Escape)&&thisIsPause) {

			// Only at y exactly 30 does back restore the pause button and destroy the PAUSE clone;
			// anywhere else it sends touch.
			if(transform.position.y != 30)
				SendMessage ("touch");
			else{

				SendMessage ("showPauseButtonBack");
				if(GameObject.Find ("PAUSE(Clone)"))
					Destroy(GameObject.Find ("PAUSE(Clone)"));


			}

		}

	
	}

}

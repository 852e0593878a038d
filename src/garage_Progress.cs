/*
 * Grows the bar's y scale from 1 to 11. Enabling shows the background and waits for
 * setTimeInGarage. iTween then calls changeScale over that time plus additionalTime, and Update
 * applies each value; undraw resets and hides both objects.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class garage_Progress : MonoBehaviour {


	public garage_Progress () {

		scaleY = 1;
		timeInGarage = -1;

	}


	public float additionalTime;
	public GameObject progressBG;
	private float scaleY;
	/// <summary>
	/// -1 means no time has been given yet. undraw does not reset it, so a later enable starts at
	/// once with the old time.
	/// </summary>
	private float timeInGarage;

	public virtual void OnEnable () {

		progressBG.SetActive (true);
		StartCoroutine (startProgress());

	}

	public virtual void Update () {

		if (scaleY <= 11) {

			gameObject.transform.localScale = new Vector3(transform.localScale.x,scaleY,transform.localScale.z);
		}

	}

	public virtual IEnumerator startProgress () {

		while(timeInGarage == -1){

			yield return null;

		}



		iTween.ValueTo (gameObject, iTween.Hash ("from", 1, "to", 11f, "time", timeInGarage + additionalTime, "onupdate", "changeScale"));

	}

	public virtual void changeScale ( float _scaleY  ) {

		scaleY = _scaleY;

	
	}

	public virtual void setTimeInGarage ( float _time  ) {

		


		timeInGarage = _time;
	
	}

	public virtual void undraw () {

		scaleY = 1;
		gameObject.transform.localScale = new Vector3(transform.localScale.x,1,transform.localScale.z);

		progressBG.SetActive (false);
		gameObject.SetActive (false);

	}

}

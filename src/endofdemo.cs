/*
 * Waits five seconds after the scene starts, then loads the sUpgrades scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class endofdemo : MonoBehaviour {


	// Use this for initialization
	public virtual IEnumerator  Start () {

		yield return new WaitForSeconds (5);
		Application.LoadLevel ("sUpgrades");
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

}

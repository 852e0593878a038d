/*
 * Start and Update are empty, so the component adds no behavior.
 */
using UnityEngine;


[System.Serializable]
public class carAlertCollider : MonoBehaviour {

	public virtual void Start () {
	}
	
	public virtual void Update () {
	}
}

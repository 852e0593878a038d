/*
 * Clicking this object's collider reloads the currently loaded scene.
 */
using UnityEngine;

[System.Serializable]
public class restartLevel : MonoBehaviour {
	
	public virtual void  Start (){
	}
	
	public virtual void  OnMouseDown (){
		Application.LoadLevel(Application.loadedLevel);
	}
}
